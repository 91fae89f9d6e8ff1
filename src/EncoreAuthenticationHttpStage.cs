/*
 * Puts the negotiator into the HTTP pipeline. The overridden ProcessRequestAndTryGetResponse hands
 * every request to the negotiator. The negotiator sends it back through this stage's Request,
 * which runs the base transport. The stage copies the client's transport settings, and the
 * negotiator keeps the client's base address as it was read at construction.
 */
using System;
using Encore.Utilities;
using Encore.WcfRestUtilities;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Implementation of <see cref="HttpStage"/> for enabling Encore specific HTTP Authentication.
    /// </summary>
    internal class EncoreAuthenticationHttpStage
        : HttpWebRequestTransportStage, IHttpRequestor
    {
        #region Constructors

        public EncoreAuthenticationHttpStage(IEncoreAuthenticationHttpClient client)
        {
            ArgumentValidator.CheckForNullReference(client, "client");

            Settings = client.TransportSettings;

            // The client serves as the authentication provider, and the requestor wraps this
            // stage, so signed requests come back here to be sent.
            EncoreAuthenticationNegotiator = new EncoreAuthenticationNegotiator(
                client.BaseAddress,
                client,
                new EncoreAuthenticationHttpRequestor(this));
        }

        internal EncoreAuthenticationHttpStage(
            IEncoreAuthenticationHttpClient client,
            IEncoreAuthenticationNegotiator encoreAuthenticationNegotiator)
        {
            ArgumentValidator.CheckForNullReference(client, "client");
            ArgumentValidator.CheckForNullReference(encoreAuthenticationNegotiator, "encoreAuthenticationNegotiator");

            Settings = client.TransportSettings;

            EncoreAuthenticationNegotiator = encoreAuthenticationNegotiator;
        }

        #endregion

        #region Properties

        private IEncoreAuthenticationNegotiator EncoreAuthenticationNegotiator { get; set; }

        #endregion

        #region Implementation of IHttpRequestor

        public HttpResponseMessage Request(HttpRequestMessage request)
        {
            HttpResponseMessage response;
            Object state;
            // Calling the base method skips the override below; going through the override would
            // pass the request to the negotiator again and loop without end.
            base.ProcessRequestAndTryGetResponse(request, out response, out state);
            return response;
        }

        #endregion

        #region Overrides of HttpWebRequestTransportStage

        protected override void ProcessRequestAndTryGetResponse(
            HttpRequestMessage request,
            out HttpResponseMessage response,
            out Object state)
        {
            response = null;
            // State is always null from this stage; callers get only the negotiator's response.
            state = null;

            ArgumentValidator.CheckForNullReference(request, "request");

            response = EncoreAuthenticationNegotiator.Request(request);
        }

        #endregion
    }
}
