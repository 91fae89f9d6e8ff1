using Encore.Service.DataContainers;

namespace EncoreInstanceSAPWebService
{
    /// <summary>
    /// The operations of version 1 of the Encore Instance SAP Web Service.
    /// </summary>
    public interface IEncoreInstanceSAPWebServiceV1
    {
        WcfRequestAuthenticationResponse RequestAuthentication(AuthenticationData authenticationData);
        CreateCompanyResponse CreateCompanyAccount(CreateCompanyData companyData);
        ShipModemResponse ShipWiredModem(ShipWiredModemData wiredModemData);
        ShipModemResponse ShipWirelessModem(ShipWirelessModemData wirelessModemData);
        DecommissionModemResponse DecommissionModem(DecommissionModemData decommissionModemData);
    }
}
