using System.Text;
using System.Threading.Tasks;

namespace Syrevik.Encryption.Asymmetrical
{
    /// <summary>
    /// Interface for asymmetrical encryption
    /// </summary>
    public interface IAsymmetrical
    {
        /// <summary>
        /// The encoding used to encode and or decode strings
        /// </summary>
        Encoding Encoding { get; set; }
        /// <summary>
        /// The private key used for encryption
        /// </summary>
        string PrivateKey { get; set; }
        /// <summary>
        /// The public key used for encryption
        /// </summary>
        string PublicKey { get; set; }

        /// <summary>
        /// Encrypts the given data
        /// </summary>
        /// <param name="data">The string to encrypt</param>
        /// <returns>a base 64 encrypted string</returns>
        string Encrypt(string data);
        /// <summary>
        /// Encrypts the given data
        /// </summary>
        /// <param name="data">The bytes to encrypt</param>
        /// <returns>base 64 encrypted bytes</returns>
        byte[] Encrypt(byte[] data);
        /// <summary>
        /// Decrypts the given data
        /// </summary>
        /// <param name="data">The base 64 string to decrypt</param>
        /// <returns>a decrypted string</returns>
        string Decrypt(string data);
        /// <summary>
        /// Decrypts the given data
        /// </summary>
        /// <param name="data">The bytes to decrypt</param>
        /// <returns>decrypted bytes</returns>
        byte[] Decrypt(byte[] data);

        /// <summary>
        /// Encrypts the given data async
        /// </summary>
        /// <param name="data">The string to encrypt</param>
        /// <returns>a base 64 encrypted string</returns>
        Task<string> EncryptAsync(string data);
        /// <summary>
        /// Encrypts the given data async
        /// </summary>
        /// <param name="data">The bytes to encrypt</param>
        /// <returns>base 64 encrypted bytes</returns>
        Task<byte[]> EncryptAsync(byte[] data);
        /// <summary>
        /// Decrypts the given data async
        /// </summary>
        /// <param name="data">The base 64 string to decrypt</param>
        /// <returns>a decrypted string</returns>
        Task<string> DecryptAsync(string data);
        /// <summary>
        /// Decrypts the given data async
        /// </summary>
        /// <param name="data">The bytes to decrypt</param>
        /// <returns>decrypted bytes</returns>
        Task<byte[]> DecryptAsync(byte[] data);
    }
}
