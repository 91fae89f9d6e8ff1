/*
 * Tests the V1 and V2 clients against a StandInService started on a free loopback port for each
 * test, with the accounts demo and other. The constructor fixes the url, starts the service,
 * builds both clients under it and signs in as demo, so each test begins with fresh ids and no
 * cached key. Tests check the ids and texts that come back, the status codes of failures, and how
 * authentication keys are cached per base address and per signed-in identity. Dispose stops
 * whichever service instance is current.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Encore.DataContainers.Security;
using Encore.Service.Clients;
using Encore.Service.DataContainers;
using Encore.WcfRestUtilities;
using EncoreInstanceSAPWebService;
using Xunit;

namespace Encore.Service.Clients.Tests
{
    /// <summary>
    /// Runs both clients against the stand-in service, started on a free loopback port for each test.
    /// </summary>
    public class ClientTests : IDisposable
    {
        /// <summary>
        /// Ends in "/Encore/"; the clients add "V1/" or "V2/", and Start binds the service to this
        /// base.
        /// </summary>
        private readonly String url;
        private readonly EncoreInstanceSAPWebServiceV1Client v1;
        private readonly EncoreInstanceSAPWebServiceV2Client v2;
        /// <summary>
        /// Not readonly because KeyIsReusedThenRenewedOnceAfterUnauthorized replaces it with a new
        /// instance on the same url.
        /// </summary>
        private StandInService service;

        public ClientTests()
        {
            // Port 0 lets the system choose a free port; the listener is stopped at once so the
            // service can bind that port.
            TcpListener port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/Encore/";
            port.Stop();
            // Start reads url, so url must be set before this call.
            service = Start();
            v1 = new EncoreInstanceSAPWebServiceV1Client(url + "V1/");
            v2 = new EncoreInstanceSAPWebServiceV2Client(url + "V2/");
            // These credentials match the demo account passed to the service in Start, so every
            // test starts out authorised.
            SignIn("demo", "secret");
        }

        public void Dispose()
        {
            // Disposes the current instance, including one started again inside a test.
            service.Dispose();
        }

        #region Jobs of V1

        [Fact]
        public void V1AuthenticateReturnsKey()
        {
            IAuthenticationKey key = v1.Authenticate("demo", Hash("secret"));
            // A new service is started for each test, so the first key issued is expected to have
            // id 1.
            Assert.Equal(1, key.Id);
            Assert.NotEmpty(key.Value);
        }

        [Fact]
        public void V1CreateCompanyAccountReturnsCompanyId()
        {
            v1.CreateCompanyAccount(new CreateCompanyData { CompanyName = "Acme" });
            // Company ids count from 1 in each new service, so the second account created gets 2.
            Assert.Equal(2, v1.CreateCompanyAccount(new CreateCompanyData { CompanyName = "Other" }).CompanyId);
        }

        [Fact]
        public void V1ShipWiredModemReturnsModemId()
        {
            Int64 companyId = v1.CreateCompanyAccount(new CreateCompanyData { CompanyName = "Acme" }).CompanyId;
            Assert.Equal(1, v1.ShipWiredModem(new ShipWiredModemData { CompanyId = companyId, SerialNumber = "SN-1" }).ModemId);
        }

        [Fact]
        public void V1ShipWirelessModemReturnsModemId()
        {
            Int64 companyId = v1.CreateCompanyAccount(new CreateCompanyData { CompanyName = "Acme" }).CompanyId;
            Assert.Equal(1, v1.ShipWirelessModem(new ShipWirelessModemData { CompanyId = companyId, SerialNumber = "SN-1" }).ModemId);
        }

        [Fact]
        public void V1DecommissionModemReturnsItsModemId()
        {
            Int64 companyId = v1.CreateCompanyAccount(new CreateCompanyData { CompanyName = "Acme" }).CompanyId;
            v1.ShipWiredModem(new ShipWiredModemData { CompanyId = companyId, SerialNumber = "SN-1" });
            v1.ShipWirelessModem(new ShipWirelessModemData { CompanyId = companyId, SerialNumber = "SN-2" });
            // SN-1 is shipped first and SN-2 second, and the test expects decommissioning SN-2 to
            // report 2.
            Assert.Equal(2, v1.DecommissionModem(new DecommissionModemData { SerialNumber = "SN-2" }).ModemId);
        }

        [Fact]
        public void V1PingNamesVersionAndUser()
        {
            Assert.Equal("Encore Instance SAP Web Service V1, signed by demo", v1.Ping());
        }

        #endregion

        #region Jobs of V2

        [Fact]
        public void V2AuthenticateReturnsKey()
        {
            IAuthenticationKey key = v2.Authenticate("demo", Hash("secret"));
            Assert.Equal(1, key.Id);
            Assert.NotEmpty(key.Value);
        }

        [Fact]
        public void V2CreateCompanyAccountReturnsCompanyId()
        {
            v2.CreateCompanyAccount(new CreateCompanyDataV2 { CompanyName = "Acme" });
            Assert.Equal(2, v2.CreateCompanyAccount(new CreateCompanyDataV2 { CompanyName = "Other" }).CompanyId);
        }

        [Fact]
        public void V2ShipWiredModemReturnsModemId()
        {
            Int64 companyId = v2.CreateCompanyAccount(new CreateCompanyDataV2 { CompanyName = "Acme" }).CompanyId;
            Assert.Equal(1, v2.ShipWiredModem(new ShipWiredModemDataV2 { CompanyId = companyId, SerialNumber = "SN-1" }).ModemId);
        }

        [Fact]
        public void V2ShipWirelessModemReturnsModemId()
        {
            Int64 companyId = v2.CreateCompanyAccount(new CreateCompanyDataV2 { CompanyName = "Acme" }).CompanyId;
            Assert.Equal(1, v2.ShipWirelessModem(new ShipWirelessModemDataV2 { CompanyId = companyId, SerialNumber = "SN-1" }).ModemId);
        }

        [Fact]
        public void V2DecommissionModemReturnsItsModemId()
        {
            Int64 companyId = v2.CreateCompanyAccount(new CreateCompanyDataV2 { CompanyName = "Acme" }).CompanyId;
            v2.ShipWiredModem(new ShipWiredModemDataV2 { CompanyId = companyId, SerialNumber = "SN-1" });
            v2.ShipWirelessModem(new ShipWirelessModemDataV2 { CompanyId = companyId, SerialNumber = "SN-2" });
            Assert.Equal(2, v2.DecommissionModem(new DecommissionModemDataV2 { SerialNumber = "SN-2" }).ModemId);
        }

        [Fact]
        public void V2PingNamesVersionAndUser()
        {
            Assert.Equal("Encore Instance SAP Web Service V2, signed by demo", v2.Ping());
        }

        #endregion

        #region Negotiation rules

        [Fact]
        public void RequestWithoutEncorePrincipalThrows()
        {
            // Clearing the principal leaves the client no Encore identity to sign the request
            // with.
            Thread.CurrentPrincipal = null;
            Assert.Throws<InvalidOperationException>(() => v1.Ping());
        }

        [Fact]
        public void WrongPasswordThrowsAndCachesNoKey()
        {
            SignIn("demo", "wrong");
            // Reads HttpRequestException.StatusCode, so the rejection must arrive as 401.
            Assert.Equal(HttpStatusCode.Unauthorized, Assert.Throws<HttpRequestException>(() => v1.Ping()).StatusCode);
            // A failed sign-in must leave nothing in the repository for this base address.
            Assert.Null(CachedKey());
        }

        [Fact]
        public void KeyIsReusedThenRenewedOnceAfterUnauthorized()
        {
            v1.Ping();
            IAuthenticationKey key = CachedKey();
            v1.Ping();
            // Same checks that the instance itself is reused, not an equal copy.
            Assert.Same(key, CachedKey());

            service.Dispose();
            // A new instance on the same url; the test expects the next Ping to succeed and to
            // leave a different key in the cache.
            service = Start();
            Assert.Equal("Encore Instance SAP Web Service V1, signed by demo", v1.Ping());
            Assert.NotSame(key, CachedKey());
        }

        [Fact]
        public void IdentitiesDoNotShareKeys()
        {
            v1.Ping();
            SignIn("other", "password");
            // CachedKey looks up only by base address, yet the test expects nothing cached once
            // other is signed in.
            Assert.Null(CachedKey());
            Assert.Equal("Encore Instance SAP Web Service V1, signed by other", v1.Ping());
        }

        [Fact]
        public void DecommissionUnknownSerialThrows()
        {
            HttpRequestException error = Assert.Throws<HttpRequestException>(
                () => v1.DecommissionModem(new DecommissionModemData { SerialNumber = "SN-9" }));
            Assert.Equal(HttpStatusCode.NotFound, error.StatusCode);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Used by the constructor and to restart the service inside a test; both accounts let
        /// tests switch identity.
        /// </summary>
        private StandInService Start()
        {
            StandInService started = new StandInService(
                url,
                new Dictionary<String, String> { { "demo", "secret" }, { "other", "password" } });
            started.Start();
            return started;
        }

        private static Byte[] Hash(String password)
        {
            // SHA-256 over the UTF-8 bytes; Authenticate calls and SignIn hash the same way, so
            // the hashes match.
            return SHA256.HashData(Encoding.UTF8.GetBytes(password));
        }

        private static void SignIn(String user, String password)
        {
            // Sets the principal only on the current thread, and it is what the clients read when
            // they sign requests.
            Thread.CurrentPrincipal = new EncorePrincipal(new EncoreIdentity(user, Hash(password)));
        }

        private IAuthenticationKey CachedKey()
        {
            IAuthenticationKey key;
            // A new factory is made on each call, and the tests expect the key to come back null
            // when nothing is cached for v1.BaseAddress.
            new DefaultAuthenticationKeyRepositoryFactory().Create().TryGetValue(v1.BaseAddress, out key);
            return key;
        }

        #endregion
    }
}
