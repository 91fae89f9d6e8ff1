using System.Diagnostics.CodeAnalysis;
using Encore.Service.DataContainers;
using Encore.WcfRestUtilities;
using EncoreInstanceSAPWebSerivceV2;
using Microsoft.Http;
using System;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Extends <see cref="HttpClient"/> to implement <see cref="IEncoreInstanceSAPWebServiceV2"/>
    /// for performing HTTP requests that are specific to the Encore Instance SAP Web Service.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class EncoreInstanceSAPWebServiceV2Client
        : AbstractEncoreAuthenticationHttpClient, IEncoreInstanceSAPWebServiceV2
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoreInstanceSAPWebServiceV2Client"/> class,
        /// using the <paramref name="address"/> to set the base and request URI.
        /// </summary>
        /// <param name="address">
        /// The base address and the request URI as a <see cref="System.String"/> value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="address"/> is <see langword="null"/>.
        /// </exception>
        public EncoreInstanceSAPWebServiceV2Client(String address)
            : base(address)
        {
            // no-op
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoreInstanceSAPWebServiceV2Client"/> class,
        /// using the <paramref name="address"/> to set the base and request URI.
        /// </summary>
        /// <param name="address">
        /// The base address and the request URI as a <see cref="Uri"/> value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="address"/> is <see langword="null"/>.
        /// </exception>
        public EncoreInstanceSAPWebServiceV2Client(Uri address)
            : base(address)
        {
            // no-op
        }

        #endregion

        #region IEncoreInstanceSAPWebServiceV2 Members

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public WcfRequestAuthenticationResponseV2 RequestAuthentication(AuthenticationDataV2 authenticationData)
        {
            // Uses the same "Authentication" path as V1; the negotiator's unsigned-request check
            // depends on that prefix.
            using (HttpContent requestContent = authenticationData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Authentication", requestContent))
            {
                // Throws on a non-success status; Authenticate relies on this so that a failed
                // login is never stored as a key.
                responseMessage.EnsureStatusIsSuccessful();
                WcfRequestAuthenticationResponseV2 response = responseMessage.Content.ReadAsDataContract<WcfRequestAuthenticationResponseV2>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public CreateCompanyResponseV2 CreateCompanyAccount(CreateCompanyDataV2 companyData)
        {
            using (HttpContent requestContent = companyData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Company", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                CreateCompanyResponseV2 response = responseMessage.Content.ReadAsDataContract<CreateCompanyResponseV2>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public ShipModemResponseV2 ShipWiredModem(ShipWiredModemDataV2 wiredModemData)
        {
            using (HttpContent requestContent = wiredModemData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Modem/Wired/Ship", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                ShipModemResponseV2 response = responseMessage.Content.ReadAsDataContract<ShipModemResponseV2>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public ShipModemResponseV2 ShipWirelessModem(ShipWirelessModemDataV2 wirelessModemData)
        {
            using (HttpContent requestContent = wirelessModemData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Modem/Wireless/Ship", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                ShipModemResponseV2 response = responseMessage.Content.ReadAsDataContract<ShipModemResponseV2>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public DecommissionModemResponseV2 DecommissionModem(DecommissionModemDataV2 decommissionModemData)
        {
            using (HttpContent requestContent = decommissionModemData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Modem/Decommission", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                DecommissionModemResponseV2 response = responseMessage.Content.ReadAsDataContract<DecommissionModemResponseV2>();
                return response;
            }
        }

        #endregion

        #region APIs

        public String Ping()
        {
            // The relative path is empty, so this GET targets the base address and is signed with
            // a key like the other requests.
            using (HttpResponseMessage responseMessage = Get())
            {
                responseMessage.EnsureStatusIsSuccessful();
                String response = responseMessage.Content.ReadAsString();
                return response;
            }
        }

        #endregion

        #region IEncoreAuthenticationProvider Members

        /// <summary>
        /// Same key request as V1, but with the V2 request and response contracts.
        /// </summary>
        public override IAuthenticationKey Authenticate(String username, Byte[] passwordHash)
        {
            AuthenticationDataV2 authenticationData = new AuthenticationDataV2
            {
                UserName = username,
                PasswordHash = Convert.ToBase64String(passwordHash),
            };

            WcfRequestAuthenticationResponseV2 response = RequestAuthentication(authenticationData);

            // The new key is cached by the negotiator under this client's base address.
            return new AuthenticationKey(response.GeneratedKeyId, response.GeneratedKeyValue);
        }

        #endregion
    }
}
