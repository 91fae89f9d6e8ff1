using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request: the serial number of a modem to decommission.
    /// </summary>
    [DataContract]
    public class DecommissionModemData
    {
        [DataMember]
        public String SerialNumber { get; set; }
    }
}
