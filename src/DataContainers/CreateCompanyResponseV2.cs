using System;
using System.Runtime.Serialization;

namespace Encore.Service.DataContainers
{
    /// <summary>
    /// Response (V2): the id of a created company.
    /// </summary>
    [DataContract]
    public class CreateCompanyResponseV2
    {
        [DataMember]
        public Int64 CompanyId { get; set; }
    }
}
