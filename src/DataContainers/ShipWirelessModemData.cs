using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request: a wireless modem shipped to a company.
    /// </summary>
    [DataContract]
    public class ShipWirelessModemData
    {
        [DataMember]
        public Int64 CompanyId { get; set; }

        [DataMember]
        public String SerialNumber { get; set; }
    }
}
