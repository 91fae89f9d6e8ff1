using System;

namespace Encore.WcfRestUtilities
{
    /// <summary>
    /// A key issued by the service: its id goes into the Authentication header, its value keys the hash.
    /// </summary>
    public interface IAuthenticationKey
    {
        Int64 Id { get; }
        String Value { get; }
    }
}
