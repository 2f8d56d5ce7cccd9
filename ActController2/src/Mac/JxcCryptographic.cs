using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mac
{
    /// <summary>
    /// The encoding of backup files: each byte is XORed with a repeating key and its position, so
    /// Decrypt(Encrypt(x)) gives x back.
    /// </summary>
    public static class JxcCryptographic
    {
        private static readonly byte[] key = Encoding.ASCII.GetBytes("JxcBackupFile");

        public static List<byte> Encrypt(List<byte> data)
        {
            return data.Select((b, i) => (byte)(b ^ key[i % key.Length] ^ (byte)i)).ToList();
        }

        public static List<byte> Decrypt(List<byte> data)
        {
            return Encrypt(data);
        }
    }
}
