using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Syrevik.Encryption.Hashing
{
    /// <summary>
    /// SHA512 hash algorithm
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SHA", Justification = "SHA is an abbreviation")]
    public sealed class SHA512Hash : IHashing, IHideObjectMembers
    {
        /// <summary>
        /// UTF-8 is the default, so a string hashes to the same bytes on every machine unless a
        /// caller changes Encoding on this instance.
        /// </summary>
        private Encoding _encoding = Encoding.UTF8;

        /// <summary>
        /// The encoding using when encoding the string to bytes.
        /// Default: UTF-8
        /// </summary>
        /// <exception cref="System.ArgumentNullException">value</exception>
        public Encoding Encoding
        {
            get { return this._encoding; }
            set
            {
                // Null is rejected here, so GetByteHash(string) can always call GetBytes on the
                // current encoding.
                if (value == null)
                {
                    // Changing the encoding changes the bytes of any non-ASCII string, so older
                    // SHA-512 hex or byte hashes may then fail to verify.
                    throw new ArgumentNullException("value", "Encoding can not be null");
                }

                this._encoding = value;
            }
        }

        /// <summary>
        /// Gets the hash of a string as a hex string (readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of string as a hex string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public string GetHash(string input)
        {
            // Null and empty strings are both rejected, so no hash of zero bytes is ever produced
            // from a string.
            if (string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException("input");
            }

            // Each of the 64 hash bytes becomes two hex chars, so the result is always 128 chars
            // long, which matches the length VerifyHash expects.
            var sb = new StringBuilder();
            var bs = this.GetByteHash(input);

            for (var i = 0; i < bs.Length; i++)
            {
                // "x2" gives two lowercase digits padded with zero, so byte 5 gives "05". The
                // invariant culture keeps the output the same on every machine.
                sb.Append(bs[i].ToString("x2", CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the hash of a byte[] as a hex string (readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[] as a hex string
        /// </returns>
        public string GetHash(byte[] input)
        {
            // Null and zero-length arrays are both refused with ArgumentNullException.
            if (input == null || input.Length == 0)
            {
                throw new ArgumentNullException("input");
            }

            var sb = new StringBuilder();
            var bs = this.GetByteHash(input);

            for (var i = 0; i < bs.Length; i++)
            {
                sb.Append(bs[i].ToString("x2", CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the hash of a stream as a hex string (readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of stream as a hex string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public string GetHash(Stream input)
        {
            // Only null is refused here. An empty stream is passed on and gets hashed.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            var sb = new StringBuilder();
            // The stream is read from its current position to the end and is left at the end
            // afterwards.
            var bs = this.GetByteHash(input);

            for (var i = 0; i < bs.Length; i++)
            {
                sb.Append(bs[i].ToString("x2", CultureInfo.InvariantCulture));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Gets the byte[] hash of string (not readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[]
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public byte[] GetByteHash(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException("input");
            }

            // A new SHA512 instance is made on each call and disposed when the block ends, so no
            // hash state is shared between calls or threads.
            using (SHA512 sha = SHA512.Create())
            {
                // The string is hashed only after being turned into bytes with the current
                // Encoding, so the same text under a different encoding gives a different hash.
                return sha.ComputeHash(this.Encoding.GetBytes(input));
            }
        }

        /// <summary>
        /// Gets the byte[] hash of byte[] (not readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[]
        /// </returns>
        public byte[] GetByteHash(byte[] input)
        {
            if (input == null || input.Length == 0)
            {
                throw new ArgumentNullException("input");
            }

            using (SHA512 sha = SHA512.Create())
            {
                return sha.ComputeHash(input);
            }
        }

        /// <summary>
        /// Gets the byte[] hash of stream (not readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[]
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public byte[] GetByteHash(Stream input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Disposing the hash object does not close the input stream. The caller still owns it.
            using (SHA512 sha = SHA512.Create())
            {
                return sha.ComputeHash(input);
            }
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of string
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public bool VerifyHash(string input, string hash)
        {
            if (string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException("input");
            }

            if (string.IsNullOrEmpty(hash))
            {
                throw new ArgumentNullException("hash");
            }

            // A hex SHA-512 hash is 64 bytes × 2 chars = 128 chars. Any other length is refused
            // before any hashing is done.
            if (hash.Length != 128)
            {
                throw new ArgumentException("param hash must be 128 chars long", "hash");
            }

            var result = this.GetHash(input);

            // The comparison ignores case, so a hash given in uppercase hex still matches the
            // lowercase output.
            var comparer = StringComparer.OrdinalIgnoreCase;
            if (comparer.Compare(result, hash) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of byte[]
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public bool VerifyHash(byte[] input, string hash)
        {
            // Null and zero-length arrays are refused here, before the hash string is checked.
            if (input == null || input.Length == 0)
            {
                throw new ArgumentNullException("input");
            }

            if (string.IsNullOrEmpty(hash))
            {
                throw new ArgumentNullException("hash");
            }

            if (hash.Length != 128)
            {
                throw new ArgumentException("param hash must be 128 chars long", "hash");
            }

            var result = this.GetHash(input);

            var comparer = StringComparer.OrdinalIgnoreCase;
            if (comparer.Compare(result, hash) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of stream
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public bool VerifyHash(Stream input, string hash)
        {
            // Only null is refused at this point. An empty stream is hashed like any other.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (string.IsNullOrEmpty(hash))
            {
                throw new ArgumentNullException("hash");
            }

            if (hash.Length != 128)
            {
                throw new ArgumentException("param hash must be 128 chars long", "hash");
            }

            var result = this.GetHash(input);

            var comparer = StringComparer.OrdinalIgnoreCase;
            if (comparer.Compare(result, hash) == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of string
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public bool VerifyHash(string input, byte[] hash)
        {
            if (string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException("input");
            }

            if (hash == null)
            {
                throw new ArgumentNullException("hash");
            }

            // Only a raw 64-byte (512-bit) digest can match. A 128-char hex string in bytes would
            // be the wrong length and is refused here.
            if (hash.Length != 64)
            {
                throw new ArgumentException("param hash must be 512 bits (64 bytes) long", "hash");
            }

            var result = this.GetByteHash(input);

            // The bytes are compared in order and the result is true only when all 64 values are
            // equal.
            if (result.SequenceEqual(hash))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of byte[]
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public bool VerifyHash(byte[] input, byte[] hash)
        {
            if (input == null || input.Length == 0)
            {
                throw new ArgumentNullException("input");
            }

            if (hash == null)
            {
                throw new ArgumentNullException("hash");
            }

            if (hash.Length != 64)
            {
                throw new ArgumentException("param hash must be 512 bits (64 bytes) long", "hash");
            }

            var result = this.GetByteHash(input);

            if (result.SequenceEqual(hash))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of stream
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public bool VerifyHash(Stream input, byte[] hash)
        {
            // An empty stream gets past this check and is hashed.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (hash == null)
            {
                throw new ArgumentNullException("hash");
            }

            if (hash.Length != 64)
            {
                throw new ArgumentException("param hash must be 512 bits (64 bytes) long", "hash");
            }

            var result = this.GetByteHash(input);

            if (result.SequenceEqual(hash))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the hash of a string as a hex string (readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of string as a hex string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public Task<string> GetHashAsync(string input)
        {
            // The work runs on a thread-pool task, so an argument exception surfaces only when the
            // task is awaited or its Result is read.
            return Task.Factory.StartNew(() => this.GetHash(input));
        }

        /// <summary>
        /// Gets the hash of a byte[] as a hex string (readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[] as a hex string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public Task<string> GetHashAsync(byte[] input)
        {
            return Task.Factory.StartNew(() => this.GetHash(input));
        }

        /// <summary>
        /// Gets the hash of a stream as a hex string (readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of stream as a hex string
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public Task<string> GetHashAsync(Stream input)
        {
            return Task.Factory.StartNew(() => this.GetHash(input));
        }

        /// <summary>
        /// Gets the byte[] hash of string (not readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[]
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public Task<byte[]> GetByteHashAsync(string input)
        {
            return Task.Factory.StartNew(() => this.GetByteHash(input));
        }

        /// <summary>
        /// Gets the byte[] hash of byte[] (not readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[]
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public Task<byte[]> GetByteHashAsync(byte[] input)
        {
            return Task.Factory.StartNew(() => this.GetByteHash(input));
        }

        /// <summary>
        /// Gets the byte[] hash of stream (not readable by a human)
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns>
        /// The hash of byte[]
        /// </returns>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public Task<byte[]> GetByteHashAsync(Stream input)
        {
            // The stream is read on another thread, so the caller must leave it open and must not
            // move its position until the task completes.
            return Task.Factory.StartNew(() => this.GetByteHash(input));
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of string
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public Task<bool> VerifyHashAsync(string input, string hash)
        {
            return Task.Factory.StartNew(() => this.VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of byte[]
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public Task<bool> VerifyHashAsync(byte[] input, string hash)
        {
            return Task.Factory.StartNew(() => this.VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of stream
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public Task<bool> VerifyHashAsync(Stream input, string hash)
        {
            return Task.Factory.StartNew(() => this.VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of string
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public Task<bool> VerifyHashAsync(string input, byte[] hash)
        {
            return Task.Factory.StartNew(() => this.VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of byte[]
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public Task<bool> VerifyHashAsync(byte[] input, byte[] hash)
        {
            return Task.Factory.StartNew(() => this.VerifyHash(input, hash));
        }

        /// <summary>
        /// Verifies the given hash is the same as the hash of stream
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// If it is the same, true; otherwise, false.
        /// </returns>
        public Task<bool> VerifyHashAsync(Stream input, byte[] hash)
        {
            // Any exception from VerifyHash, including a wrong hash length, is stored in the
            // returned task instead of being thrown by this call.
            return Task.Factory.StartNew(() => this.VerifyHash(input, hash));
        }

        /// <summary>
        /// This explicit implementation only passes the call on to the object's GetType, so it
        /// returns the same runtime type.
        /// </summary>
        Type IHideObjectMembers.GetType()
        {
            return this.GetType();
        }
    }
}
