using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response: the id of a shipped modem.
    /// </summary>
    [DataContract]
    public class ShipModemResponse
    {
        [DataMember]
        public Int64 ModemId { get; set; }
    }
}
