using System;
using System.Diagnostics.CodeAnalysis;
using Encore.Utilities;
using Encore.WcfRestUtilities;
using Microsoft.Http;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Extends <see cref="HttpClient"/> to add an <see cref="EncoreAuthenticationHttpStage"/>
    /// to the <see cref="HttpClient.Stages"/> collection to add the Encore authentication
    /// mechanism to every request made with the client.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public abstract class AbstractEncoreAuthenticationHttpClient
        : HttpClient, IEncoreAuthenticationHttpClient, IEncoreAuthenticationProvider
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractEncoreAuthenticationHttpClient"/> class,
        /// using the <paramref name="address"/> to set the base and request URI.
        /// An <see cref="EncoreAuthenticationHttpStage"/> is added to the <see cref="HttpClient.Stages"/>
        /// that allows authentication to take place for every request.
        /// </summary>
        /// <param name="address">
        /// The base address and the request URI as a <see cref="System.String"/> value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="address"/> is <see langword="null"/>.
        /// </exception>
        protected AbstractEncoreAuthenticationHttpClient(string address)
            : base(ArgumentValidator.CheckForNullReference(address, "address"))
        {
            // The stage receives this client before the derived constructor body runs, so it must
            // only read BaseAddress and TransportSettings, which the base constructor has already
            // set.
            Stages.Add(new EncoreAuthenticationHttpStage(this));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractEncoreAuthenticationHttpClient"/> class,
        /// using the <paramref name="address"/> to set the base and request URI.
        /// An <see cref="EncoreAuthenticationHttpStage"/> is added to the <see cref="HttpClient.Stages"/>
        /// that allows authentication to take place for every request.
        /// </summary>
        /// <param name="address">
        /// The base address and the request URI as a <see cref="Uri"/> value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="address"/> is <see langword="null"/>.
        /// </exception>
        protected AbstractEncoreAuthenticationHttpClient(Uri address)
            : base(ArgumentValidator.CheckForNullReference(address, "address"))
        {
            // Same stage registration as the string overload; every request sent through this
            // client passes through the negotiator.
            Stages.Add(new EncoreAuthenticationHttpStage(this));
        }

        #endregion

        #region HttpClient Explicit Members

        /// <summary>
        /// Explicit implementation exposes the inherited BaseAddress through IHttpClient, so the
        /// stage can read it through the internal interface.
        /// </summary>
        Uri IHttpClient.BaseAddress
        {
            get { return BaseAddress; }
        }

        /// <summary>
        /// Exposes the inherited transport settings so the stage can copy them and send requests
        /// with the same settings as this client.
        /// </summary>
        HttpWebRequestTransportSettings IHttpClient.TransportSettings
        {
            get { return TransportSettings; }
        }

        #endregion

        #region IEncoreAuthenticationProvider Members

        /// <summary>
        /// Derived clients must obtain a key by calling the service's Authentication resource; the
        /// negotiator sends that resource without a key, so this call cannot recurse into key
        /// renewal.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces")]
        public abstract IAuthenticationKey Authenticate(String username, Byte[] passwordHash);

        #endregion
    }
}
