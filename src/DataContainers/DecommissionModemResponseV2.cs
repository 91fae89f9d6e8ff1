using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response (V2): the id of a decommissioned modem.
    /// </summary>
    [DataContract]
    public class DecommissionModemResponseV2
    {
        [DataMember]
        public Int64 ModemId { get; set; }
    }
}
