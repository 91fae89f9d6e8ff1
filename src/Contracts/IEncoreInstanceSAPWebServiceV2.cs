/*
 * Declares the five version 2 operations: key request, company creation, wired and wireless modem
 * shipping, and modem decommissioning. Each takes and returns a V2 data contract shaped like its
 * V1 counterpart.
 */
using Encore.Service.DataContainers;

namespace EncoreInstanceSAPWebSerivceV2
{
    /// <summary>
    /// The operations of version 2 of the Encore Instance SAP Web Service.
    /// </summary>
    public interface IEncoreInstanceSAPWebServiceV2
    {
        WcfRequestAuthenticationResponseV2 RequestAuthentication(AuthenticationDataV2 authenticationData);
        CreateCompanyResponseV2 CreateCompanyAccount(CreateCompanyDataV2 companyData);
        ShipModemResponseV2 ShipWiredModem(ShipWiredModemDataV2 wiredModemData);
        ShipModemResponseV2 ShipWirelessModem(ShipWirelessModemDataV2 wirelessModemData);
        DecommissionModemResponseV2 DecommissionModem(DecommissionModemDataV2 decommissionModemData);
    }
}
