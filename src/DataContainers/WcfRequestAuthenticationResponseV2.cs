using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response (V2): a key issued by the service.
    /// </summary>
    [DataContract]
    public class WcfRequestAuthenticationResponseV2
    {
        [DataMember]
        public Int64 GeneratedKeyId { get; set; }

        [DataMember]
        public String GeneratedKeyValue { get; set; }
    }
}
