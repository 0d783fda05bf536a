#define CODE_ANALYSIS

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Syrevik.Encryption.Hashing
{
    /// <summary>
    /// Provides methods to create SHA1 hash and verity them.
    /// Good for data integrety check.
    /// Consider using SHA256 or SHA512 for more security.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
        "CA1709:IdentifiersShouldBeCasedCorrectly",
        MessageId = "SHA",
        Justification = "SHA is an abbreviation")]
    public sealed class SHA1Hash : IHashing, IHideObjectMembers
    {
        /// <summary>
        /// UTF-8 by default. It applies only to string input.
        /// </summary>
        private Encoding _encoding = Encoding.UTF8;

        /// <summary>
        /// Gets or sets the encoding.
        /// Possible values are UTF8, ASCII, Unicode, 
        /// BigEndianUnicode, UTF32, UTF7 and Default
        /// Only used when using input with strings
        /// </summary>
        /// <value>
        /// The encoding.
        /// </value>
        /// <exception cref="System.ArgumentNullException">@value</exception>
        /// <exception cref="System.ArgumentNullException"></exception>
        public Encoding Encoding
        {
            get { return _encoding; }
            set
            {
                // Null is rejected here, unlike the Rsa setter, which also checks but names the
                // parameter differently.
                if (value == null) { throw new ArgumentNullException("value", "Encoding can not be null"); }
                _encoding = value;
            }
        }

        #region GetHash
        /// <summary>
        /// Gets a hashed hexstring of the input string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hashed string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        /// <exception cref="ArgumentNullException">input</exception>
        public string GetHash(string input)
        {
            // Empty text is rejected, so a digest of zero-length text is never produced. An empty
            // stream is still hashed.
            if (String.IsNullOrEmpty(input)) { throw new ArgumentNullException("input"); }

            StringBuilder sb = new StringBuilder();
            // A SHA-1 digest is 20 bytes, which the loop turns into 40 hex characters.
            byte[] hash = GetByteHash(input);

            for (int i = 0; i < hash.Length; i++)
            {
                // Two lowercase hex digits per byte, culture-independent. For example, byte 255
                // becomes "ff".
                sb.Append(hash[i].ToString("x2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>hashed string</returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        /// <exception cref="ArgumentNullException">input</exception>
        public string GetHash(byte[] input)
        {
            // An empty array throws ArgumentNullException, the same as null.
            if (input == null || input.Length == 0) { throw new ArgumentNullException("input"); }

            StringBuilder sb = new StringBuilder();
            byte[] hash = GetByteHash(input);

            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>hashed string</returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        /// <exception cref="ArgumentNullException">input</exception>
        public string GetHash(Stream input)
        {
            if (input == null) { throw new ArgumentNullException("input"); }

            StringBuilder sb = new StringBuilder();
            // Consumes the stream from its current position. The caller owns it and must rewind it
            // to hash it again.
            byte[] hash = GetByteHash(input);

            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets a hashed bytearray of the input string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hashed bytearray
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public byte[] GetByteHash(string input)
        {
            if (String.IsNullOrEmpty(input)) { throw new ArgumentNullException("input"); }

            // A new hasher per call, disposed afterwards, so calls on one instance can run
            // concurrently.
            using (var hasher = SHA1.Create())
            {
                // The digest depends on Encoding. Verification must use the same Encoding as
                // hashing.
                return hasher.ComputeHash(Encoding.GetBytes(input));
            }
        }

        /// <summary>
        /// Gets a hashed bytearray of the input array.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hashed bytearray
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public byte[] GetByteHash(byte[] input)
        {
            if (input == null || input.Length == 0) { throw new ArgumentNullException("input"); }

            using (var hasher = SHA1.Create())
            {
                // Only non-empty arrays reach this point.
                return hasher.ComputeHash(input);
            }
        }

        /// <summary>
        /// Gets the byte hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>hashed byte array</returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public byte[] GetByteHash(Stream input)
        {
            if (input == null) { throw new ArgumentNullException("input"); }

            using (var hasher = SHA1.Create())
            {
                // Reads to the end without disposing or seeking.
                return hasher.ComputeHash(input);
            }
        }
        #endregion

        #region VerifyHash
        /// <summary>
        /// Verifies the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>true if verified</returns>
        /// <exception cref="System.ArgumentNullException">
        /// input
        /// or
        /// hash
        /// </exception>
        /// <exception cref="System.ArgumentException">param hash must be 40 chars long</exception>
        /// <exception cref="ArgumentNullException">input</exception>
        public bool VerifyHash(string input, string hash)
        {
            if (String.IsNullOrEmpty(input)) { throw new ArgumentNullException("input"); }
            if (String.IsNullOrEmpty(hash)) { throw new ArgumentNullException("hash"); }
            // 40 characters = 20 bytes × 2 hex digits. A wrong length throws ArgumentException
            // instead of returning false. MD5Hash throws ArgumentOutOfRangeException for the same
            // case.
            if (hash.Length != 40) { throw new ArgumentException("param hash must be 40 chars long", "hash"); }

            string inputHash = GetHash(input);

            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            // Case-insensitive ordinal comparison, so uppercase or mixed-case hex is accepted.
            if (comparer.Compare(inputHash, hash) == 0) { return true; }
            return false;
        }

        /// <summary>
        /// Verifies the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>true is verified</returns>
        /// <exception cref="System.ArgumentNullException">
        /// input
        /// or
        /// hash
        /// </exception>
        public bool VerifyHash(byte[] input, string hash)
        {
            if (input == null || input.Length == 0) { throw new ArgumentNullException("input"); }
            if (String.IsNullOrEmpty(hash)) { throw new ArgumentNullException("hash"); }
            // The same 40-character rule applies to byte input.
            if (hash.Length != 40) { throw new ArgumentException("param hash must be 40 chars long", "hash"); }

            string inputHash = GetHash(input);

            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            if (comparer.Compare(inputHash, hash) == 0) { return true; }
            return false;
        }

        /// <summary>
        /// Verifies the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// input
        /// or
        /// hash
        /// </exception>
        public bool VerifyHash(Stream input, string hash)
        {
            if (input == null) { throw new ArgumentNullException("input"); }
            if (String.IsNullOrEmpty(hash)) { throw new ArgumentNullException("hash"); }
            // The length is checked before reading, so a rejected hash leaves the stream
            // untouched.
            if (hash.Length != 40) { throw new ArgumentException("param hash must be 40 chars long", "hash"); }

            string inputHash = GetHash(input);

            // A match depends on the stream being positioned where the original hashing started.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            if (comparer.Compare(inputHash, hash) == 0) { return true; }
            return false;
        }

        /// <summary>
        /// Verifies the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// true if verified
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input
        /// or
        /// hash</exception>
        public bool VerifyHash(string input, byte[] hash)
        {
            if (String.IsNullOrEmpty(input)) { throw new ArgumentNullException("input"); }
            if (hash == null) { throw new ArgumentNullException("hash"); }
            // A raw SHA-1 digest must be exactly 20 bytes.
            if (hash.Length != 20) { throw new ArgumentException("param hash must be 160bits (20 bytes) long", "hash"); }

            byte[] inputHash = GetByteHash(input);

            // Element-wise comparison of all 20 bytes.
            if (inputHash.SequenceEqual(hash)) { return true; }
            return false;
        }

        /// <summary>
        /// Verifies the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>true if verified</returns>
        /// <exception cref="System.ArgumentNullException">
        /// input
        /// or
        /// hash
        /// </exception>
        public bool VerifyHash(byte[] input, byte[] hash)
        {
            if (input == null || input.Length == 0) { throw new ArgumentNullException("input"); }
            if (hash == null) { throw new ArgumentNullException("hash"); }
            // A wrong length throws ArgumentException rather than returning false.
            if (hash.Length != 20) { throw new ArgumentException("param hash must be 160bits (20 bytes) long", "hash"); }

            byte[] inputHash = GetByteHash(input);

            if (inputHash.SequenceEqual(hash)) { return true; }
            return false;
        }

        /// <summary>
        /// Verifies the hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>true if verified</returns>
        /// <exception cref="System.ArgumentNullException">
        /// input
        /// or
        /// hash
        /// </exception>
        public bool VerifyHash(Stream input, byte[] hash)
        {
            if (input == null) { throw new ArgumentNullException("input"); }
            if (hash == null) { throw new ArgumentNullException("hash"); }
            // Checked before the stream is consumed.
            if (hash.Length != 20) { throw new ArgumentException("param hash must be 160bits (20 bytes) long", "hash"); }

            byte[] inputHash = GetByteHash(input);

            if (inputHash.SequenceEqual(hash)) { return true; }
            return false;
        }
        #endregion

        #region Async
        /// <summary>
        /// Gets the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public Task<string> GetHashAsync(string input)
        {
            // Nothing is validated before queuing. Bad input faults the returned task instead of
            // throwing at the call.
            return Task.Factory.StartNew(() => GetHash(input));
        }

        /// <summary>
        /// Gets the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public Task<string> GetHashAsync(byte[] input)
        {
            return Task.Factory.StartNew(() => GetHash(input));
        }

        /// <summary>
        /// Gets the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public Task<string> GetHashAsync(Stream input)
        {
            // The stream is read on a worker thread and must not be used elsewhere until the task
            // completes.
            return Task.Factory.StartNew(() => GetHash(input));
        }

        /// <summary>
        /// Gets the byte hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public Task<byte[]> GetByteHashAsync(string input)
        {
            return Task.Factory.StartNew(() => GetByteHash(input));
        }

        /// <summary>
        /// Gets the byte hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public Task<byte[]> GetByteHashAsync(byte[] input)
        {
            return Task.Factory.StartNew(() => GetByteHash(input));
        }

        /// <summary>
        /// Gets the stream hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public Task<byte[]> GetByteHashAsync(Stream input)
        {
            // Reads from the stream's current position on the worker thread.
            return Task.Factory.StartNew(() => GetByteHash(input));
        }

        /// <summary>
        /// Verifies the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        public Task<bool> VerifyHashAsync(string input, string hash)
        {
            // Length and null errors surface only when the task is awaited.
            return Task.Factory.StartNew(() => VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        public Task<bool> VerifyHashAsync(byte[] input, string hash)
        {
            return Task.Factory.StartNew(() => VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        public Task<bool> VerifyHashAsync(Stream input, string hash)
        {
            // The stream is consumed by the background verification.
            return Task.Factory.StartNew(() => VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        public Task<bool> VerifyHashAsync(string input, byte[] hash)
        {
            return Task.Factory.StartNew(() => VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        public Task<bool> VerifyHashAsync(byte[] input, byte[] hash)
        {
            return Task.Factory.StartNew(() => VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the hash asynchronously.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns></returns>
        public Task<bool> VerifyHashAsync(Stream input, byte[] hash)
        {
            return Task.Factory.StartNew(() => VerifyHash(input, hash));
        }
        #endregion

        /// <summary>
        /// Explicit interface implementation that forwards to the object's own GetType.
        /// </summary>
        Type IHideObjectMembers.GetType()
        {
            return GetType();
        }
    }
}
