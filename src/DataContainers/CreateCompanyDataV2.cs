using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Request (V2): a company to create.
    /// </summary>
    [DataContract]
    public class CreateCompanyDataV2
    {
        [DataMember]
        public String CompanyName { get; set; }
    }
}
