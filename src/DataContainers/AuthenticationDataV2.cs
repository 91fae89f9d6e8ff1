using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request (V2): a key request. PasswordHash is the Base64 of the password's hash.
    /// </summary>
    [DataContract]
    public class AuthenticationDataV2
    {
        [DataMember]
        public String UserName { get; set; }

        [DataMember]
        public String PasswordHash { get; set; }
    }
}
