using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request: a company to create.
    /// </summary>
    [DataContract]
    public class CreateCompanyData
    {
        [DataMember]
        public String CompanyName { get; set; }
    }
}
