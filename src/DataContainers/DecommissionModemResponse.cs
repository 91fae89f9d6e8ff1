using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response: the id of a decommissioned modem.
    /// </summary>
    [DataContract]
    public class DecommissionModemResponse
    {
        [DataMember]
        public Int64 ModemId { get; set; }
    }
}
