using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Defines a method for making HTTP requests to a service that requires HTTP authentication.
    /// </summary>
    internal interface IEncoreAuthenticationNegotiator
    {
        /// <summary>
        /// Performs the specified HTTP <paramref name="request"/> to a service that requires authentication.
        /// </summary>
        /// <param name="request">
        /// A <see cref="HttpRequestMessage"/> to process.
        /// </param>
        /// <returns>
        /// A <see cref="HttpResponseMessage"/> instance sent from the service.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="request"/> is <see langword="null"/>.
        /// </exception>
        HttpResponseMessage Request(HttpRequestMessage request);
    }
}
