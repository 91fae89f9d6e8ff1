using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request (V2): the serial number of a modem to decommission.
    /// </summary>
    [DataContract]
    public class DecommissionModemDataV2
    {
        [DataMember]
        public String SerialNumber { get; set; }
    }
}
