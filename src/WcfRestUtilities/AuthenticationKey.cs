/*
 * Holds a key's id and value, both set once by the constructor and read-only afterwards. The value
 * is stored as given, with no null check.
 */
using System;

namespace Encore.WcfRestUtilities
{
    /// <summary>
    /// Implementation of <see cref="IAuthenticationKey"/>.
    /// </summary>
    public class AuthenticationKey : IAuthenticationKey
    {
        public AuthenticationKey(Int64 id, String value)
        {
            Id = id;
            Value = value;
        }

        public Int64 Id { get; private set; }
        public String Value { get; private set; }
    }
}
