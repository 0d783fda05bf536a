using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Syrevik.Encryption.Hashing
{
    /// <summary>
    /// Interface for Hasing
    /// </summary>
    public interface IHashing
    {
        /// <summary>
        /// The encoding used to encode and or decode strings
        /// </summary>
        Encoding Encoding { get; set; }

        /// <summary>
        /// Gets the hash as a base 64 string
        /// </summary>
        /// <param name="input">A string</param>
        /// <returns>A base 64 hash</returns>
        string GetHash(string input);
        /// <summary>
        /// Gets the hash as a base 64 string
        /// </summary>
        /// <param name="input">the bytes</param>
        /// <returns>A base 64 hash</returns>
        string GetHash(byte[] input);
        /// <summary>
        /// Gets the hash as a base 64 string
        /// </summary>
        /// <param name="input">the bytes</param>
        /// <returns>A base 64 hash</returns>
        string GetHash(Stream input);

        /// <summary>
        /// Gets the hash as bytes
        /// </summary>
        /// <param name="input">A string</param>
        /// <returns>the hash as byte[]</returns>
        byte[] GetByteHash(string input);
        /// <summary>
        /// Gets the hash as bytes
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <returns>the hash as byte[]</returns>
        byte[] GetByteHash(byte[] input);
        /// <summary>
        /// Gets the hash as bytes
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <returns>the hash as byte[]</returns>
        byte[] GetByteHash(Stream input);

        /// <summary>
        /// Verifies a base 64 hash with a input
        /// </summary>
        /// <param name="input">A string</param>
        /// <param name="hash">A base 64 string</param>
        /// <returns>true or false wether the base 64 hash matches the input</returns>
        bool VerifyHash(string input, string hash);
        /// <summary>
        /// Verifies a base 64 hash with a input
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">A base 64 string</param>
        /// <returns>true or false wether the base 64 hash matches the input</returns>
        bool VerifyHash(byte[] input, string hash);
        /// <summary>
        /// Verifies a base 64 hash with a input
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">A base 64 string</param>
        /// <returns>true or false wether the base 64 hash matches the input</returns>
        bool VerifyHash(Stream input, string hash);

        /// <summary>
        /// Verifies a hash with a input
        /// </summary>
        /// <param name="input">A string</param>
        /// <param name="hash">the hash for the string</param>
        /// <returns>true or false wether the byte[] hash matches the input</returns>
        bool VerifyHash(string input, byte[] hash);
        /// <summary>
        /// Verifies a hash with a input
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">the hash for the string</param>
        /// <returns>true or false wether the byte[] hash matches the input</returns>
        bool VerifyHash(byte[] input, byte[] hash);
        /// <summary>
        /// Verifies a hash with a input
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">the hash for the string</param>
        /// <returns>true or false wether the byte[] hash matches the input</returns>
        bool VerifyHash(Stream input, byte[] hash);

        /// <summary>
        /// Gets the hash as a base 64 string async
        /// </summary>
        /// <param name="input">A string</param>
        /// <returns>A base 64 hash</returns>
        Task<string> GetHashAsync(string input);
        /// <summary>
        /// Gets the hash as a base 64 string async
        /// </summary>
        /// <param name="input">the bytes</param>
        /// <returns>A base 64 hash</returns>
        Task<string> GetHashAsync(byte[] input);
        /// <summary>
        /// Gets the hash as a base 64 string async
        /// </summary>
        /// <param name="input">the bytes</param>
        /// <returns>A base 64 hash</returns>
        Task<string> GetHashAsync(Stream input);

        /// <summary>
        /// Gets the hash as bytes async
        /// </summary>
        /// <param name="input">A string</param>
        /// <returns>the hash as byte[]</returns>
        Task<byte[]> GetByteHashAsync(string input);
        /// <summary>
        /// Gets the hash as bytes async
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <returns>the hash as byte[]</returns>
        Task<byte[]> GetByteHashAsync(byte[] input);
        /// <summary>
        /// Gets the hash as bytes async
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <returns>the hash as byte[]</returns>
        Task<byte[]> GetByteHashAsync(Stream input);

        /// <summary>
        /// Verifies a base 64 hash with a input async
        /// </summary>
        /// <param name="input">A string</param>
        /// <param name="hash">A base 64 string</param>
        /// <returns>true or false wether the base 64 hash matches the input</returns>
        Task<bool> VerifyHashAsync(string input, string hash);
        /// <summary>
        /// Verifies a base 64 hash with a input async
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">A base 64 string</param>
        /// <returns>true or false wether the base 64 hash matches the input</returns>
        Task<bool> VerifyHashAsync(byte[] input, string hash);
        /// <summary>
        /// Verifies a base 64 hash with a input async
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">A base 64 string</param>
        /// <returns>true or false wether the base 64 hash matches the input</returns>
        Task<bool> VerifyHashAsync(Stream input, string hash);

        /// <summary>
        /// Verifies a hash with a input async
        /// </summary>
        /// <param name="input">A string</param>
        /// <param name="hash">the hash for the string</param>
        /// <returns>true or false wether the byte[] hash matches the input</returns>
        Task<bool> VerifyHashAsync(string input, byte[] hash);
        /// <summary>
        /// Verifies a hash with a input async
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">the hash for the string</param>
        /// <returns>true or false wether the byte[] hash matches the input</returns>
        Task<bool> VerifyHashAsync(byte[] input, byte[] hash);
        /// <summary>
        /// Verifies a hash with a input async
        /// </summary>
        /// <param name="input">the bytes to hash</param>
        /// <param name="hash">the hash for the string</param>
        /// <returns>true or false wether the byte[] hash matches the input</returns>
        Task<bool> VerifyHashAsync(Stream input, byte[] hash);
    }
}
