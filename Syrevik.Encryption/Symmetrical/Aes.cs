using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Syrevik.Encryption.Symmetrical
{
    /// <summary>
    /// AES helperclass
    /// </summary>
    public sealed class Aes : ISymmetrical, IHideObjectMembers
    {
        private string _salt;

        /// <summary>
        /// Creates a new instance of the Aes helperclass
        /// </summary>
        public Aes() : this("DEFAULT_SALT_PLACEHOLDER")
        {

        }

        private int _iterations = 10000;
        private PaddingMode _paddingMode = PaddingMode.PKCS7;
        private Encoding _encoding = Encoding.UTF8;

        /// <summary>
        /// Creates a new instance of the Aes helperclass
        /// </summary>
        public Aes(string salt)
        {
            if (string.IsNullOrEmpty(salt)) throw new System.ArgumentNullException("salt", "param salt can't be null or empty.");
            if (salt.Length < 8) throw new System.ArgumentOutOfRangeException("salt", "param salt must be atleast 8 chars long.");

            _salt = salt;
        }

        /// <summary>
        /// The current salt for this instance
        /// </summary>
        public string Salt => _salt;
        /// <summary>
        /// The current amount of iterations for this instance
        /// The default value = 10.000
        /// </summary>
        public int Iterations
        {
            get => _iterations;
            set
            {
                if (value < 500) throw new System.ArgumentOutOfRangeException("value", "value must be atleast 500.");
                _iterations = value;
            }
        }

        public PaddingMode PaddingMode
        {
            get => _paddingMode;
            set => _paddingMode = value;
        }

        public byte[] GetSaltBytes()
        {
            return Encoding.GetBytes(_salt);
        }

        /// <summary>
        /// The encoding used to encode and or decode strings
        /// </summary>
        public Encoding Encoding
        {
            get => _encoding;
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "Encoding can not be null");
                _encoding = value;
            }
        }

        #region Deprecated Encryption method
        /// <summary>
        /// This was the encryption method used in V1.1.0.0 and before. This method is not compatible with Phone and WinRT libraries
        /// </summary>
        /// <param name="plainText">The text to encrypt</param>
        /// <param name="sharedSecret">Encryption password</param>
        /// <returns>A base 64 encrypted string</returns>
        /// <remarks>
        /// This was the encryption method used in V1.1.0.0 and before.
        /// Marked as deprecated from V1.2.0.0
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This was the encryption method used in V1.1.0.0 and before. This method is not compatible with Phone and WinRT libraries")]
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public string EncryptStringAES(string plainText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(plainText)) throw new System.ArgumentNullException("plainText", "param plainText can't be null or empty.");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");

            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, System.Text.Encoding.ASCII.GetBytes(Salt)))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                    }

                    return System.Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        /// <summary>
        /// This was the encryption method used in V1.1.0.0 and before. This method is not compatible with Phone and WinRT libraries
        /// Marked as deprecated from V1.2.0.0
        /// </summary>
        /// <param name="cipherText">A base 64 encrypted string wich was encrypted by <see cref="EncryptStringAES"/></param>
        /// <param name="sharedSecret">Encryption password</param>
        /// <returns>The decrypted text</returns>
        /// <remarks>
        /// This was the encryption method used in V1.1.0.0 and before.
        /// Marked as deprecated from V1.2.0.0
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This was the encryption method used in V1.1.0.0 and before. This method is not compatible with Phone and WinRT libraries")]
        public string DecryptStringAES(string cipherText, string sharedSecret)
        {
            if (string.IsNullOrEmpty(cipherText)) throw new System.ArgumentNullException("cipherText", "param cipherText can't be null or empty.");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");

            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, System.Text.Encoding.ASCII.GetBytes(Salt)))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                byte[] cipher = System.Convert.FromBase64String(cipherText);

                using (MemoryStream msDecrypt = new MemoryStream(cipher))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            return srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Encrypts a plain string with a shared secret (=password)
        /// </summary>
        /// <param name="plain">The string to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An base 64 encrypted string</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public string Encrypt(string plain, string sharedSecret)
        {
            if (string.IsNullOrEmpty(plain)) throw new System.ArgumentNullException("plain", "param plain can't be null or empty.");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");

            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, GetSaltBytes(), Iterations))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                key.Reset();

                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                aesAlg.Padding = PaddingMode;

                using (ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV))
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    using (StreamWriter swEncrypt = new StreamWriter(csEncrypt, Encoding))
                    {
                        swEncrypt.Write(plain);
                    }

                    return System.Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        /// <summary>
        /// Encrypts a plain <see cref="Stream"/> with a shared secret (=password)
        /// </summary>
        /// <param name="plain">The <see cref="Stream"/> to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="Stream"/></returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public Stream Encrypt(Stream plain, string sharedSecret)
        {
            if (plain == null) throw new System.ArgumentNullException("plain", "param plain can't be null.");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");

            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, GetSaltBytes(), Iterations))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                key.Reset();
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                aesAlg.Padding = PaddingMode;

                using (var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV))
                using (var msEncrypt = new MemoryStream())
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    plain.CopyTo(csEncrypt);
                    csEncrypt.FlushFinalBlock();

                    var outputStream = new MemoryStream();
                    try
                    {
                        msEncrypt.Position = 0;
                        msEncrypt.CopyTo(outputStream);
                        outputStream.Position = 0;
                        return outputStream;
                    }
                    catch
                    {
                        outputStream.Dispose();
                        throw;
                    }
                }
            }
        }
        /// <summary>
        /// Encrypts a plain <see cref="byte"/>[] with a shared secret (=password)
        /// </summary>
        /// <param name="plain">The <see cref="byte"/>[] to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="byte"/>[]</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public byte[] Encrypt(byte[] plain, string sharedSecret)
        {
            if (plain == null) throw new System.ArgumentNullException("plain", "param plain can't be null.");
            if (plain.Length == 0) throw new System.ArgumentNullException("plain", "param plain can't be empty.");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");

            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, GetSaltBytes(), Iterations))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                key.Reset();
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                aesAlg.Padding = PaddingMode;

                using (var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV))
                using (MemoryStream msEncrypt = new MemoryStream())
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                {
                    csEncrypt.Write(plain, 0, plain.Length);
                    csEncrypt.FlushFinalBlock();

                    using (var outputStream = new MemoryStream())
                    {
                        msEncrypt.Position = 0;
                        msEncrypt.CopyTo(outputStream);
                        outputStream.Position = 0;
                        return outputStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Decrypts a ciphered base 64 string with a shared secret (=password)
        /// </summary>
        /// <param name="ciphered">The base 64 string to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted sting</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public string Decrypt(string ciphered, string sharedSecret)
        {
            if (string.IsNullOrEmpty(ciphered)) throw new System.ArgumentNullException("ciphered", "param ciphered can't be null or empty.");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");

            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, GetSaltBytes(), Iterations))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                key.Reset();
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                aesAlg.Padding = PaddingMode;

                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV))
                {
                    var cipherArray = System.Convert.FromBase64String(ciphered);
                    
                    using (MemoryStream msDecrypt = new MemoryStream(cipherArray))
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    using (StreamReader srDecrypt = new StreamReader(csDecrypt, Encoding))
                    {
                        return srDecrypt.ReadToEnd();
                    }
                }
            }
        }
        /// <summary>
        /// Decrypts a ciphered <see cref="Stream"/> with a shared secret (=password)
        /// </summary>
        /// <param name="ciphered">The <see cref="Stream"/> to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="Stream"/></returns>
        /// <remarks>Don't forget to dispose your <see cref="Stream"/></remarks>
        public Stream Decrypt(Stream ciphered, string sharedSecret)
        {
            if (ciphered == null) throw new System.ArgumentNullException("ciphered", "param ciphered can't be null");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");
            
            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, GetSaltBytes(), Iterations))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                key.Reset();
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                aesAlg.Padding = PaddingMode;

                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV))
                using (CryptoStream csDecrypt = new CryptoStream(ciphered, decryptor, CryptoStreamMode.Read))
                {
                    var outputStream = new MemoryStream();
                    try
                    {
                        csDecrypt.CopyTo(outputStream);
                        outputStream.Position = 0;
                    }
                    catch
                    {
                        outputStream.Dispose();
                        throw;
                    }
                    return outputStream;
                }
            }
        }
        /// <summary>
        /// Decrypts a ciphered <see cref="byte"/>[] with a shared secret (=password)
        /// </summary>
        /// <param name="ciphered">The <see cref="byte"/>[] to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="byte"/>[]</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public byte[] Decrypt(byte[] ciphered, string sharedSecret)
        {
            if (ciphered == null) throw new System.ArgumentNullException("ciphered", "param ciphered can't be null");
            if (ciphered.Length == 0) throw new System.ArgumentNullException("ciphered", "param ciphered can't be empty");
            if (string.IsNullOrEmpty(sharedSecret)) throw new System.ArgumentNullException("sharedSecret", "param sharedSecret can't be null or empty.");

            using (RijndaelManaged aesAlg = new RijndaelManaged())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, GetSaltBytes(), Iterations))
            {
                aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
                key.Reset();
                aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

                aesAlg.Padding = PaddingMode;

                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV))
                using (MemoryStream msDecrypt = new MemoryStream(ciphered))
                using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                {
                    using (var outputStream = new MemoryStream())
                    {
                        csDecrypt.CopyTo(outputStream);
                        outputStream.Position = 0;
                        return outputStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Encrypts a plain string with a shared secret (=password) async
        /// </summary>
        /// <param name="plain">The string to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An base 64 encrypted string</returns>
        public Task<string> EncryptAsync(string plain, string sharedSecret)
        {
            return Task.Factory.StartNew(() => { return Encrypt(plain, sharedSecret); });
        }

        /// <summary>
        /// Encrypts a plain <see cref="Stream"/> with a shared secret (=password) async
        /// </summary>
        /// <param name="plain">The <see cref="Stream"/> to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="Stream"/></returns>
        public Task<Stream> EncryptAsync(Stream plain, string sharedSecret)
        {
            return Task.Factory.StartNew(() => { return Encrypt(plain, sharedSecret); });
        }
        /// <summary>
        /// Encrypts a plain <see cref="byte"/>[] with a shared secret (=password) async
        /// </summary>
        /// <param name="plain">The <see cref="byte"/>[] to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="byte"/>[]</returns>
        public Task<byte[]> EncryptAsync(byte[] plain, string sharedSecret)
        {
            return Task.Factory.StartNew(() => { return Encrypt(plain, sharedSecret); });
        }

        /// <summary>
        /// Decrypts a ciphered base 64 string with a shared secret (=password) async
        /// </summary>
        /// <param name="ciphered">The base 64 string to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted sting</returns>
        public Task<string> DecryptAsync(string ciphered, string sharedSecret)
        {
            return Task.Factory.StartNew(() => { return Decrypt(ciphered, sharedSecret); });
        }
        /// <summary>
        /// Decrypts a ciphered <see cref="Stream"/> with a shared secret (=password) async
        /// </summary>
        /// <param name="ciphered">The <see cref="Stream"/> to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="Stream"/></returns>
        /// <remarks>Don't forget to dispose your <see cref="Stream"/></remarks>
        public Task<Stream> DecryptAsync(Stream ciphered, string sharedSecret)
        {
            return Task.Factory.StartNew(() => { return Decrypt(ciphered, sharedSecret); });
        }
        /// <summary>
        /// Decrypts a ciphered <see cref="byte"/>[] with a shared secret (=password) async
        /// </summary>
        /// <param name="ciphered">The <see cref="byte"/>[] to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="byte"/>[]</returns>
        public Task<byte[]> DecryptAsync(byte[] ciphered, string sharedSecret)
        {
            return Task.Factory.StartNew(() => { return Decrypt(ciphered, sharedSecret); });
        }
    }
}
