// The README's example: creates a company, ships it a wired and a wireless modem and decommissions one.
// Usage: Example <V1 address ending in '/'> <user> <password> <company name> <wired serial> <wireless serial>
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Encore.DataContainers.Security;
using Encore.Service.Clients;
using Encore.Service.DataContainers;

namespace Example
{
    /// <summary>
    /// Calls each operation of <see cref="EncoreInstanceSAPWebServiceV1Client"/> as the user given.
    /// </summary>
    public static class Program
    {
        public static void Main(String[] args)
        {
            // The client signs every request with a key obtained for the identity on the thread.
            Thread.CurrentPrincipal = new EncorePrincipal(
                new EncoreIdentity(args[1], SHA256.HashData(Encoding.UTF8.GetBytes(args[2]))));

            using (EncoreInstanceSAPWebServiceV1Client client = new EncoreInstanceSAPWebServiceV1Client(args[0]))
            {
                Console.WriteLine("Ping: " + client.Ping());
                Int64 companyId = client.CreateCompanyAccount(new CreateCompanyData { CompanyName = args[3] }).CompanyId;
                Console.WriteLine("Company id: " + companyId);
                Console.WriteLine("Wired modem id: " + client.ShipWiredModem(
                    new ShipWiredModemData { CompanyId = companyId, SerialNumber = args[4] }).ModemId);
                Console.WriteLine("Wireless modem id: " + client.ShipWirelessModem(
                    new ShipWirelessModemData { CompanyId = companyId, SerialNumber = args[5] }).ModemId);
                Console.WriteLine("Decommissioned modem id: " + client.DecommissionModem(
                    new DecommissionModemData { SerialNumber = args[4] }).ModemId);
            }
        }
    }
}
