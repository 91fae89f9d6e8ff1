using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response: the id of a created company.
    /// </summary>
    [DataContract]
    public class CreateCompanyResponse
    {
        [DataMember]
        public Int64 CompanyId { get; set; }
    }
}
