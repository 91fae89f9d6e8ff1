using System;
using System.Security.Cryptography;
using System.Text;

namespace Encore.Utilities
{
    /// <summary>
    /// Makes Base64 hashes of UTF-8 strings: SHA-256 without a key, HMAC-SHA256 with one.
    /// </summary>
    public static class HashManager
    {
        public static String GenerateHash(String value)
        {
            return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(value)));
        }

        public static String GenerateHash(String value, String key)
        {
            return Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(value)));
        }
    }
}
