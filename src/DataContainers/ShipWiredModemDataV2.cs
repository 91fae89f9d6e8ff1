using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request (V2): a wired modem shipped to a company.
    /// </summary>
    [DataContract]
    public class ShipWiredModemDataV2
    {
        [DataMember]
        public Int64 CompanyId { get; set; }

        [DataMember]
        public String SerialNumber { get; set; }
    }
}
