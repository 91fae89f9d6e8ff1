using System;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Provides access to the shared <see cref="HttpClient"/> features.
    /// </summary>
    internal interface IHttpClient
        : IDisposable
    {
        /// <summary>
        /// Gets the base address of Uniform Resource Identifier (URI)
        /// of the Internet resource used when sending HTTP request messages.
        /// </summary>
        Uri BaseAddress { get; }

        /// <summary>
        /// Gets the settings to use for sending HTTP request messages
        /// using <see cref="HttpWebRequestTransportStage"/>.
        /// </summary>
        HttpWebRequestTransportSettings TransportSettings { get; }
    }
}
