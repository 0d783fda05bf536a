using System.IO;
using System.Threading.Tasks;

namespace Syrevik.Encryption.Symmetrical
{
    /// <summary>
    /// Interface for symmetrical encryption
    /// </summary>
    public interface ISymmetrical
    {
        /// <summary>
        /// The encoding used to encode and or decode strings
        /// </summary>
        System.Text.Encoding Encoding { get; set; }

        /// <summary>
        /// Encrypts a plain string with a shared secret (=password)
        /// </summary>
        /// <param name="plain">The string to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An base 64 encrypted string</returns>
        string Encrypt(string plain, string sharedSecret);
        /// <summary>
        /// Encrypts a plain <see cref="Stream"/> with a shared secret (=password)
        /// </summary>
        /// <param name="plain">The <see cref="Stream"/> to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="Stream"/></returns>
        Stream Encrypt(Stream plain, string sharedSecret);
        /// <summary>
        /// Encrypts a plain <see cref="byte"/>[] with a shared secret (=password)
        /// </summary>
        /// <param name="plain">The <see cref="byte"/>[] to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="byte"/>[]</returns>
        byte[] Encrypt(byte[] plain, string sharedSecret);

        /// <summary>
        /// Decrypts a ciphered base 64 string with a shared secret (=password)
        /// </summary>
        /// <param name="ciphered">The base 64 string to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted sting</returns>
        string Decrypt(string ciphered, string sharedSecret);
        /// <summary>
        /// Decrypts a ciphered <see cref="Stream"/> with a shared secret (=password)
        /// </summary>
        /// <param name="ciphered">The <see cref="Stream"/> to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="Stream"/></returns>
        /// <remarks>Don't forget to dispose your <see cref="Stream"/></remarks>
        Stream Decrypt(Stream ciphered, string sharedSecret);
        /// <summary>
        /// Decrypts a ciphered <see cref="byte"/>[] with a shared secret (=password)
        /// </summary>
        /// <param name="ciphered">The <see cref="byte"/>[] to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="byte"/>[]</returns>
        byte[] Decrypt(byte[] ciphered, string sharedSecret);

        /// <summary>
        /// Encrypts a plain string with a shared secret (=password) async
        /// </summary>
        /// <param name="plain">The string to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An base 64 encrypted string</returns>
        Task<string> EncryptAsync(string plain, string sharedSecret);
        /// <summary>
        /// Encrypts a plain <see cref="Stream"/> with a shared secret (=password) async
        /// </summary>
        /// <param name="plain">The <see cref="Stream"/> to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="Stream"/></returns>
        Task<Stream> EncryptAsync(Stream plain, string sharedSecret);
        /// <summary>
        /// Encrypts a plain <see cref="byte"/>[] with a shared secret (=password) async
        /// </summary>
        /// <param name="plain">The <see cref="byte"/>[] to encrypt</param>
        /// <param name="sharedSecret">The password to encrypt with</param>
        /// <returns>An an encrypted <see cref="byte"/>[]</returns>
        Task<byte[]> EncryptAsync(byte[] plain, string sharedSecret);

        /// <summary>
        /// Decrypts a ciphered base 64 string with a shared secret (=password) async
        /// </summary>
        /// <param name="ciphered">The base 64 string to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted sting</returns>
        Task<string> DecryptAsync(string ciphered, string sharedSecret);
        /// <summary>
        /// Decrypts a ciphered <see cref="Stream"/> with a shared secret (=password) async
        /// </summary>
        /// <param name="ciphered">The <see cref="Stream"/> to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="Stream"/></returns>
        /// <remarks>Don't forget to dispose your <see cref="Stream"/></remarks>
        Task<Stream> DecryptAsync(Stream ciphered, string sharedSecret);
        /// <summary>
        /// Decrypts a ciphered <see cref="byte"/>[] with a shared secret (=password) async
        /// </summary>
        /// <param name="ciphered">The <see cref="byte"/>[] to decrypt</param>
        /// <param name="sharedSecret">The password to decrypt with</param>
        /// <returns>A decrypted <see cref="byte"/>[]</returns>
        Task<byte[]> DecryptAsync(byte[] ciphered, string sharedSecret);
    }
}
