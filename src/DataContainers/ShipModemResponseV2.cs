using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response (V2): the id of a shipped modem.
    /// </summary>
    [DataContract]
    public class ShipModemResponseV2
    {
        [DataMember]
        public Int64 ModemId { get; set; }
    }
}
