using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Specifies a method for making an HTTP request.
    /// </summary>
    internal interface IHttpRequestor
    {
        /// <summary>
        /// Sends a request unchanged; signing is done by the callers.
        /// </summary>
        HttpResponseMessage Request(HttpRequestMessage request);
    }
}
