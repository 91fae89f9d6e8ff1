using Encore.WcfRestUtilities;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Defines a method for making authorized HTTP requests.
    /// </summary>
    internal interface IEncoreAuthenticationHttpRequestor
        : IHttpRequestor
    {
        /// <summary>
        /// Makes an authorized HTTP <paramref name="request"/> without an associated <see cref="IAuthenticationKey"/>.
        /// </summary>
        /// <param name="request">
        /// A <see cref="HttpRequestMessage"/> to process.
        /// </param>
        /// <returns>
        /// A <see cref="HttpResponseMessage"/> instance sent from the Encore service.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="request"/> is <see langword="null"/>.
        /// </exception>
        HttpResponseMessage RequestWithAuthentication(HttpRequestMessage request);

        /// <summary>
        /// Makes an authorized HTTP <paramref name="request"/> with the associated <paramref name="key"/>.
        /// </summary>
        /// <param name="request">
        /// A <see cref="HttpRequestMessage"/> to process.
        /// </param>
        /// <param name="key">
        /// An <see cref="IAuthenticationKey"/> to use for authenticating the <paramref name="request"/>.
        /// </param>
        /// <returns>
        /// A <see cref="HttpResponseMessage"/> instance sent from the Encore service.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="request"/> is <see langword="null"/>.
        /// </exception>
        HttpResponseMessage RequestWithAuthentication(HttpRequestMessage request, IAuthenticationKey key);
    }
}
