using System.Diagnostics.CodeAnalysis;
using Encore.Service.DataContainers;
using EncoreInstanceSAPWebService;
using Microsoft.Http;
using System;
using Encore.WcfRestUtilities;

namespace Encore.Service.Clients
{
    /// <summary>
    /// Extends <see cref="HttpClient"/> to implement <see cref="IEncoreInstanceSAPWebServiceV1"/>
    /// for performing HTTP requests that are specific to the Encore Instance SAP Web Service.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class EncoreInstanceSAPWebServiceV1Client
        : AbstractEncoreAuthenticationHttpClient, IEncoreInstanceSAPWebServiceV1
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoreInstanceSAPWebServiceV1Client"/> class,
        /// using the <paramref name="address"/> to set the base and request URI.
        /// </summary>
        /// <param name="address">
        /// The base address and the request URI as a <see cref="System.String"/> value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="address"/> is <see langword="null"/>.
        /// </exception>
        public EncoreInstanceSAPWebServiceV1Client(String address)
            : base(address)
        {
            // no-op
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncoreInstanceSAPWebServiceV1Client"/> class,
        /// using the <paramref name="address"/> to set the base and request URI.
        /// </summary>
        /// <param name="address">
        /// The base address and the request URI as a <see cref="Uri"/> value.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="address"/> is <see langword="null"/>.
        /// </exception>
        public EncoreInstanceSAPWebServiceV1Client(Uri address)
            : base(address)
        {
            // no-op
        }

        #endregion

        #region IEncoreInstanceSAPWebServiceV1 Members

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public WcfRequestAuthenticationResponse RequestAuthentication(AuthenticationData authenticationData)
        {
            // The relative path must start with "Authentication" so the negotiator sends it
            // without a key; renaming it would make key renewal call itself.
            using (HttpContent requestContent = authenticationData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Authentication", requestContent))
            {
                // Throws on a non-success status, so a failed login or a 401 after the retry
                // reaches the caller as an exception.
                responseMessage.EnsureStatusIsSuccessful();
                WcfRequestAuthenticationResponse response = responseMessage.Content.ReadAsDataContract<WcfRequestAuthenticationResponse>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public CreateCompanyResponse CreateCompanyAccount(CreateCompanyData companyData)
        {
            using (HttpContent requestContent = companyData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Company", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                CreateCompanyResponse response = responseMessage.Content.ReadAsDataContract<CreateCompanyResponse>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public ShipModemResponse ShipWiredModem(ShipWiredModemData wiredModemData)
        {
            using (HttpContent requestContent = wiredModemData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Modem/Wired/Ship", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                ShipModemResponse response = responseMessage.Content.ReadAsDataContract<ShipModemResponse>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public ShipModemResponse ShipWirelessModem(ShipWirelessModemData wirelessModemData)
        {
            using (HttpContent requestContent = wirelessModemData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Modem/Wireless/Ship", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                ShipModemResponse response = responseMessage.Content.ReadAsDataContract<ShipModemResponse>();
                return response;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        public DecommissionModemResponse DecommissionModem(DecommissionModemData decommissionModemData)
        {
            using (HttpContent requestContent = decommissionModemData.CreateDataContract())
            using (HttpResponseMessage responseMessage = Post("Modem/Decommission", requestContent))
            {
                responseMessage.EnsureStatusIsSuccessful();
                DecommissionModemResponse response = responseMessage.Content.ReadAsDataContract<DecommissionModemResponse>();
                return response;
            }
        }

        #endregion

        #region APIs

        /// <summary>
        /// Sends a GET to the base address itself; the relative path is empty, so the request is
        /// still signed with a key.
        /// </summary>
        public String Ping()
        {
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
        /// Called by the negotiator when a key is needed; the password hash is sent Base64-encoded.
        /// </summary>
        public override IAuthenticationKey Authenticate(String username, Byte[] passwordHash)
        {
            AuthenticationData authenticationData = new AuthenticationData
            {
                UserName = username,
                PasswordHash = Convert.ToBase64String(passwordHash),
            };

            WcfRequestAuthenticationResponse response = RequestAuthentication(authenticationData);

            // Builds the key from the id and value in the response; the id goes into the
            // Authentication header and the value is used for hashing.
            return new AuthenticationKey(response.GeneratedKeyId, response.GeneratedKeyValue);
        }

        #endregion
    }
}
