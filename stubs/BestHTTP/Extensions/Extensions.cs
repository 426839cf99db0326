// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): the helper extensions src calls.
using System.Security.Cryptography;
using System.Text;

namespace BestHTTP.Extensions
{
    public static class Extensions
    {
        public static string CalculateMD5Hash(this byte[] input)
        {
            byte[] hash = MD5.HashData(input);
            var sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }
    }
}
