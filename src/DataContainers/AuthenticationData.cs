using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request: a key request. PasswordHash is the Base64 of the password's hash.
    /// </summary>
    [DataContract]
    public class AuthenticationData
    {
        [DataMember]
        public String UserName { get; set; }

        [DataMember]
        public String PasswordHash { get; set; }
    }
}
