using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response: a key issued by the service.
    /// </summary>
    [DataContract]
    public class WcfRequestAuthenticationResponse
    {
        [DataMember]
        public Int64 GeneratedKeyId { get; set; }

        [DataMember]
        public String GeneratedKeyValue { get; set; }
    }
}
