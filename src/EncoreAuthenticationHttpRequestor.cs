/*
 * Sends requests through a wrapped requestor, optionally signing them first with headers from a
 * header provider. Request forwards a request unchanged. RequestWithAuthentication applies the
 * headers, overwriting earlier ones, and then calls Request, so both paths share the null check
 * and the same inner requestor.
 */
using Encore.Utilities;
using Encore.WcfRestUtilities;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Implementation of <see cref="IEncoreAuthenticationHttpRequestor"/> for enabling making
    /// HTTP requests with Encore HTTP Headers.
    /// </summary>
    internal class EncoreAuthenticationHttpRequestor
        : IEncoreAuthenticationHttpRequestor
    {
        #region Constructors

        public EncoreAuthenticationHttpRequestor(IHttpRequestor httpRequestor)
            : this(httpRequestor, new EncoreAuthenticationHeaderProvider())
        {
            // no-op
        }

        /// <summary>
        /// Lets a different header provider be supplied; the public constructor uses
        /// EncoreAuthenticationHeaderProvider.
        /// </summary>
        internal EncoreAuthenticationHttpRequestor(
            IHttpRequestor httpRequestor,
            IEncoreAuthenticationHeaderProvider encoreAuthenticationHeaderProvider)
        {
            ArgumentValidator.CheckForNullReference(httpRequestor, "httpRequestor");
            ArgumentValidator.CheckForNullReference(encoreAuthenticationHeaderProvider, "encoreAuthenticationHeaderProvider");

            HttpRequestor = httpRequestor;
            EncoreAuthenticationHeaderProvider = encoreAuthenticationHeaderProvider;
        }

        #endregion

        #region Properties

        private IHttpRequestor HttpRequestor { get; set; }
        private IEncoreAuthenticationHeaderProvider EncoreAuthenticationHeaderProvider { get; set; }

        #endregion

        #region Implementation of IHttpRequestor

        public HttpResponseMessage Request(HttpRequestMessage request)
        {
            ArgumentValidator.CheckForNullReference(request, "request");

            // No headers are added here. When the inner requestor is
            // EncoreAuthenticationHttpStage, this call reaches its transport directly and does not
            // go back to the negotiator.
            return HttpRequestor.Request(request);
        }

        #endregion

        #region Implementation of IEncoreAuthenticationHttpRequestor

        public HttpResponseMessage RequestWithAuthentication(HttpRequestMessage request)
        {
            // Without a key, the headers carry key id 0 and a keyless hash; the negotiator uses
            // this path for requests to the Authentication path.
            return RequestWithAuthentication(request, null);
        }

        public HttpResponseMessage RequestWithAuthentication(HttpRequestMessage request, IAuthenticationKey key)
        {
            ArgumentValidator.CheckForNullReference(request, "request");

            EncoreAuthenticationHeaderProvider.CreateAndApplyHeaders(request, key);

            return Request(request);
        }

        #endregion
    }
}
