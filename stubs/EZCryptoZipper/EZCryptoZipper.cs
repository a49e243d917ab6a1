// Stand-in for EZCryptoZipper, the maker's library that writes and reads encrypted configuration files (.apppc).
// Its own file format: a 16-byte salt, a 16-byte IV, then the Deflate-compressed UTF-8 text, encrypted with
// AES-256-CBC under a key derived from the password (PBKDF2). A file reads back only with the password it was
// written with.
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace EZCryptoZipper
{
    public static class EZCryptoZipper
    {
        public static void EncryptAndSave(string filePath, string content, string password)
        {
            using (var aes = Aes.Create())
            using (var file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                var salt = new byte[16];
                using (var rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(salt);
                }
                aes.Key = _DeriveKey(password, salt);
                aes.GenerateIV();
                file.Write(salt, 0, salt.Length);
                file.Write(aes.IV, 0, aes.IV.Length);

                using (var crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                using (var deflate = new DeflateStream(crypto, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(content);
                    deflate.Write(bytes, 0, bytes.Length);
                }
            }
        }

        public static string LoadAndDecrypt(string filePath, string password)
        {
            using (var aes = Aes.Create())
            using (var file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var salt = _ReadBytes(file, 16);
                aes.IV = _ReadBytes(file, 16);
                aes.Key = _DeriveKey(password, salt);

                using (var crypto = new CryptoStream(file, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var deflate = new DeflateStream(crypto, CompressionMode.Decompress))
                using (var reader = new StreamReader(deflate, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static byte[] _DeriveKey(string password, byte[] salt)
        {
            using (var kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password ?? ""), salt, 10000))
            {
                return kdf.GetBytes(32);
            }
        }

        private static byte[] _ReadBytes(Stream stream, int count)
        {
            var buffer = new byte[count];
            if (stream.Read(buffer, 0, count) != count)
            {
                throw new InvalidDataException("Not an encrypted configuration file.");
            }
            return buffer;
        }
    }
}
