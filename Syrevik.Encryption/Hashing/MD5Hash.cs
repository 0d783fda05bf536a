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
    /// Provides methods to create md5 hash and verity them.
    /// Advised to not be used when data integrity is important.
    /// </summary>
    public sealed class MD5Hash : IHashing, IHideObjectMembers
    {
        /// <summary>
        /// UTF-8 by default. This affects only string input, so the same text hashed under a
        /// different Encoding gives a different digest.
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
        /// <exception cref="System.ArgumentNullException"></exception>
        public Encoding Encoding
        {
            get { return _encoding; }
            set
            {
                // Null is rejected, so string hashing always has an encoding to use.
                if (value == null) { throw new ArgumentNullException("value"); }
                _encoding = value;
            }
        }

        #region GetHash
        /// <summary>
        /// Gets a hashed hexstring of the input string
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hashed string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        /// <exception cref="ArgumentNullException">input</exception>
        public string GetHash(string input)
        {
            // An empty string is rejected, so this class never hashes zero-length text. The stream
            // overloads, however, accept an empty stream.
            if (String.IsNullOrEmpty(input)) { throw new ArgumentNullException("input"); }

            StringBuilder sb = new StringBuilder();
            // An MD5 digest is 16 bytes. The loop below turns it into 32 characters.
            byte[] hash = GetByteHash(input);

            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" writes two lowercase hex digits per byte, including leading zeros. For
                // example, byte 10 becomes "0a". InvariantCulture keeps the output independent of
                // the thread's culture.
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
            // Reading the stream consumes it. A second hash of the same stream starts wherever
            // this one left off.
            byte[] hash = GetByteHash(input);

            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets a hashed hexstring of the input array
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hashed string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        /// <exception cref="ArgumentNullException">input</exception>
        public string GetHash(byte[] input)
        {
            // Zero-length arrays are rejected the same way as null.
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
        /// Gets a hashed bytearray of the input string
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hashed bytearray
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public byte[] GetByteHash(string input)
        {
            if (String.IsNullOrEmpty(input)) { throw new ArgumentNullException("input"); }

            // A new hasher is created and disposed on every call. No state is shared, so
            // concurrent calls on one instance do not interfere.
            using (var hasher = MD5.Create())
            {
                // Text is hashed through Encoding, so only callers using the same Encoding get
                // matching digests.
                return hasher.ComputeHash(Encoding.GetBytes(input));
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

            using (var hasher = MD5.Create())
            {
                // Hashes from the stream's current position to the end. The stream is neither
                // rewound nor disposed here, and ownership stays with the caller.
                return hasher.ComputeHash(input);
            }
        }

        /// <summary>
        /// Gets a hashed bytearray of the input array
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hashed bytearray
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public byte[] GetByteHash(byte[] input)
        {
            if (input == null || input.Length == 0) { throw new ArgumentNullException("input"); }

            using (var hasher = MD5.Create())
            {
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
        /// <exception cref="ArgumentNullException">input</exception>
        public bool VerifyHash(string input, string hash)
        {
            if (String.IsNullOrEmpty(input)) { throw new ArgumentNullException("input"); }
            if (String.IsNullOrEmpty(hash)) { throw new ArgumentNullException("hash"); }
            // A hex digest must be exactly 32 characters (16 bytes × 2). Any other length throws
            // ArgumentOutOfRangeException instead of returning false.
            if (hash.Length != 32) { throw new ArgumentOutOfRangeException("hash"); }

            string inputHash = GetHash(input);

            // The comparison ignores case, so an uppercase hex digest matches the lowercase output
            // of GetHash.
            if (StringComparer.OrdinalIgnoreCase.Compare(inputHash, hash) == 0) { return true; }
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
        public bool VerifyHash(byte[] input, string hash)
        {
            if (input == null || input.Length == 0) { throw new ArgumentNullException("input"); }
            if (String.IsNullOrEmpty(hash)) { throw new ArgumentNullException("hash"); }
            // The same 32-character rule applies to byte input.
            if (hash.Length != 32) { throw new ArgumentOutOfRangeException("hash"); }

            string inputHash = GetHash(input);

            if (StringComparer.OrdinalIgnoreCase.Compare(inputHash, hash) == 0) { return true; }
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
        public bool VerifyHash(Stream input, string hash)
        {
            if (input == null) { throw new ArgumentNullException("input"); }
            if (String.IsNullOrEmpty(hash)) { throw new ArgumentNullException("hash"); }
            // The length is checked before the stream is read, so a rejected hash leaves the
            // stream untouched.
            if (hash.Length != 32) { throw new ArgumentOutOfRangeException("hash"); }

            string inputHash = GetHash(input);

            // A match here depends on the stream being positioned at the start of the data that
            // was originally hashed.
            if (StringComparer.OrdinalIgnoreCase.Compare(inputHash, hash) == 0) { return true; }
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
            // A raw digest must be exactly 16 bytes.
            if (hash.Length != 16) { throw new ArgumentOutOfRangeException("hash"); }

            byte[] inputHash = GetByteHash(input);

            // Compares element by element and returns true only when all 16 bytes are equal.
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
            // A wrong length throws rather than returning false.
            if (hash.Length != 16) { throw new ArgumentOutOfRangeException("hash"); }

            byte[] inputHash = GetByteHash(input);

            if (inputHash.SequenceEqual(hash)) { return true; }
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
        public bool VerifyHash(Stream input, byte[] hash)
        {
            if (input == null) { throw new ArgumentNullException("input"); }
            if (hash == null) { throw new ArgumentNullException("hash"); }
            // Checked before the stream is consumed.
            if (hash.Length != 16) { throw new ArgumentOutOfRangeException("hash"); }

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
            // Unlike Rsa, nothing is validated before queuing. Null or empty input faults the
            // returned task instead of throwing at the call.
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
            // The stream is read on another thread. The caller must not use it until the task
            // finishes.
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
            // The worker thread reads from the stream's current position.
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
            // A wrong hash length also surfaces only through the task.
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
            // The stream is consumed on the worker thread.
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
        /// Explicit interface implementation. It only forwards to the object's own GetType.
        /// </summary>
        Type IHideObjectMembers.GetType()
        {
            return GetType();
        }
    }
}
