/*
 * Decides how each outgoing request is signed, and retries once after a rejection. Requests to the
 * Authentication path are sent with keyless headers. All other requests need an EncorePrincipal on
 * the current thread, whose identity is used to obtain a key. Keys are cached per base address in
 * a repository that the factory creates on each request. A cached key is tried first, and a
 * missing key or a 401 answer triggers authentication, stores the new key and sends the request
 * again.
 */
using System;
using System.Net;
using System.Threading;
using Encore.DataContainers.Security;
using Encore.Utilities;
using Encore.WcfRestUtilities;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    internal class EncoreAuthenticationNegotiator : IEncoreAuthenticationNegotiator
    {
        #region Constructors

        public EncoreAuthenticationNegotiator(
            Uri baseAddress,
            IEncoreAuthenticationProvider encoreAuthenticationProvider,
            IEncoreAuthenticationHttpRequestor encoreAuthenticationHttpRequestor)
            : this(
                baseAddress,
                encoreAuthenticationProvider,
                encoreAuthenticationHttpRequestor,
                new DefaultAuthenticationKeyRepositoryFactory())
        {
            // no-op
        }

        /// <summary>
        /// Lets the key repository factory be replaced; the public constructor uses
        /// DefaultAuthenticationKeyRepositoryFactory.
        /// </summary>
        internal EncoreAuthenticationNegotiator(
            Uri baseAddress,
            IEncoreAuthenticationProvider encoreAuthenticationProvider,
            IEncoreAuthenticationHttpRequestor encoreAuthenticationHttpRequestor,
            IFactory<IAuthenticationKeyRepository> authenticationKeyRepositoryFactory)
        {
            ArgumentValidator.CheckForNullReference(baseAddress, "baseAddress");
            ArgumentValidator.CheckForNullReference(encoreAuthenticationProvider, "encoreAuthenticationProvider");
            ArgumentValidator.CheckForNullReference(encoreAuthenticationHttpRequestor, "encoreAuthenticationHttpRequestor");
            ArgumentValidator.CheckForNullReference(authenticationKeyRepositoryFactory, "authenticationKeyRepositoryFactory");

            BaseAddress = baseAddress;
            EncoreAuthenticationProvider = encoreAuthenticationProvider;
            EncoreAuthenticationHttpRequestor = encoreAuthenticationHttpRequestor;
            AuthenticationKeyRepositoryFactory = authenticationKeyRepositoryFactory;
        }

        #endregion

        #region Properties

        private Uri BaseAddress { get; set; }
        private IEncoreAuthenticationProvider EncoreAuthenticationProvider { get; set; }
        private IEncoreAuthenticationHttpRequestor EncoreAuthenticationHttpRequestor { get; set; }
        private IFactory<IAuthenticationKeyRepository> AuthenticationKeyRepositoryFactory { get; set; }

        #endregion

        #region Implementation of IEncoreAuthenticationNegotiator

        public HttpResponseMessage Request(HttpRequestMessage request)
        {
            ArgumentValidator.CheckForNullReference(request, "request");

            Uri relativeUri = BaseAddress.MakeRelativeUri(request.Uri);
            // The authentication call made by Authenticate also passes through this method;
            // sending it keyless here stops it from starting another authentication.
            if (relativeUri.ToString().StartsWith("Authentication"))
            {
                return EncoreAuthenticationHttpRequestor.RequestWithAuthentication(request);
            }

            EncorePrincipal principal = Thread.CurrentPrincipal as EncorePrincipal;
            EncoreIdentity identity = (principal != null) ? (EncoreIdentity)principal.Identity : null;
            if (identity != null)
            {
                // A null repository turns off caching, so every request authenticates before it is
                // sent.
                IAuthenticationKeyRepository authenticationKeyRepository = AuthenticationKeyRepositoryFactory.Create();
                IAuthenticationKey key = null;
                if (authenticationKeyRepository != null)
                {
                    authenticationKeyRepository.TryGetValue(BaseAddress, out key);
                }

                HttpResponseMessage response = null;
                if (key != null)
                {
                    response = EncoreAuthenticationHttpRequestor.RequestWithAuthentication(request, key);
                }

                // Only one retry is made: if the newly issued key is also rejected, that second
                // 401 response is returned to the caller.
                if (key == null ||
                    (response != null && response.StatusCode == HttpStatusCode.Unauthorized))
                {
                    // The 401 answer is released before the request is sent again.
                    if (response != null)
                    {
                        response.Dispose();
                    }
                    // An exception from the provider propagates to the caller, and the request is
                    // not sent again.
                    key = EncoreAuthenticationProvider.Authenticate(identity.Name, identity.PasswordHash);
                    if (authenticationKeyRepository != null)
                    {
                        // Replaces the rejected key for this base address, so later requests start
                        // with the new key.
                        authenticationKeyRepository[BaseAddress] = key;
                    }
                    // The header provider overwrites the earlier Authentication and TimeStamp
                    // headers, so the resent request carries the new key and a fresh timestamp.
                    response = EncoreAuthenticationHttpRequestor.RequestWithAuthentication(request, key);
                }

                return response;
            }
            else
            {
                // This is reached when the thread principal is not an EncorePrincipal or has no
                // identity.
                throw new InvalidOperationException("An EncorePrincipal must be set on the current thread");
            }
        }

        #endregion
    }
}
