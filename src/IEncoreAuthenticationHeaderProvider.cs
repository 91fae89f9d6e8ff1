using Encore.WcfRestUtilities;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Defines methods for creating HTTP headers required for Encore HTTP authentication.
    /// </summary>
    internal interface IEncoreAuthenticationHeaderProvider
    {
        /// <summary>
        /// Create and applies Encore HTTP headers to the <paramref name="request"/>.
        /// Any existing HTTP headers are <i>overwritten</i>.
        /// </summary>
        /// <param name="request">
        /// An <see cref="HttpRequestMessage"/> to apply headers to.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="request"/> is <see langword="null"/>.
        /// </exception>
        void CreateAndApplyHeaders(HttpRequestMessage request);

        /// <summary>
        /// Create and applies Encore HTTP headers to the <paramref name="request"/>
        /// based the values contained in the <paramref name="key"/>.
        /// Any existing HTTP headers are <i>overwritten</i>.
        /// </summary>
        /// <param name="request">
        /// An <see cref="HttpRequestMessage"/> to apply headers to.
        /// </param>
        /// <param name="key">
        /// An <see cref="IAuthenticationKey"/> to create the Encore HTTP headers with.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="request"/> is <see langword="null"/>.
        /// </exception>
        void CreateAndApplyHeaders(HttpRequestMessage request, IAuthenticationKey key);
    }
}
