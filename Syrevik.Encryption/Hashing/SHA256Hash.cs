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
    /// SHA256 hash algorithm
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SHA", Justification = "SHA is an abbreviation")]
    public sealed class SHA256Hash : IHashing, IHideObjectMembers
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
                // current encoding without its own check.
                if(value == null)
                {
                    // Changing the encoding changes the bytes of any non-ASCII string, so hashes
                    // made before and after the change will not match.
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
            // Null and empty strings are both rejected. An empty string never reaches the hash, so
            // no hash of zero bytes is produced here.
            if(string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException("input");
            }

            // Each of the 32 hash bytes becomes two hex chars, so the result is always 64 chars
            // long, which matches the length VerifyHash expects.
            var sb = new StringBuilder();
            var bs = this.GetByteHash(input);

            for(var i = 0; i < bs.Length; i++)
            {
                // "x2" gives two lowercase digits padded with zero, so byte 10 gives "0a" and byte
                // 255 gives "ff". The invariant culture keeps the output the same on every
                // machine.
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
            // Null and zero-length arrays are both refused with ArgumentNullException, the same
            // exception in both cases.
            if(input == null || input.Length == 0)
            {
                throw new ArgumentNullException("input");
            }

            var sb = new StringBuilder();
            var bs = this.GetByteHash(input);

            for(var i = 0; i < bs.Length; i++)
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
            // The stream is read from its current position to the end and is not rewound
            // afterwards, so hashing it a second time needs the caller to reset the position
            // first.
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
            if(string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException("input");
            }

            // A new SHA256 instance is made on each call and disposed when the block ends, so no
            // hash state is shared between calls or threads.
            using (SHA256 sha = SHA256.Create())
            {
                // The string is hashed only after being turned into bytes with the current
                // Encoding, so the same text can give different hashes under different encodings.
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
            if(input == null || input.Length == 0)
            {
                throw new ArgumentNullException("input");
            }

            using (SHA256 sha = SHA256.Create())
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

            // The caller still owns the stream: disposing the hash object here does not close the
            // input.
            using (SHA256 sha = SHA256.Create())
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
            if(string.IsNullOrEmpty(input))
            {
                throw new ArgumentNullException("input");
            }

            if(string.IsNullOrEmpty(hash))
            {
                throw new ArgumentNullException("hash");
            }

            // A hex SHA-256 hash is 32 bytes × 2 chars = 64 chars. Any other length is refused
            // before the input is hashed.
            if(hash.Length != 64)
            {
                throw new ArgumentException("param hash must be 64 chars long", "hash");
            }

            // GetHash(string) checks the input again and encodes it with the current Encoding.
            var result = this.GetHash(input);

            // The comparison ignores case, so an uppercase hex hash from elsewhere still matches
            // the lowercase output of GetHash.
            var comparer = StringComparer.OrdinalIgnoreCase;
            if(comparer.Compare(result, hash) == 0)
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
            // Only null is refused at this point. An empty array gets past this check but is
            // refused by GetHash(byte[]) with the same exception.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (string.IsNullOrEmpty(hash))
            {
                throw new ArgumentNullException("hash");
            }

            if (hash.Length != 64)
            {
                throw new ArgumentException("param hash must be 64 chars long", "hash");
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
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (string.IsNullOrEmpty(hash))
            {
                throw new ArgumentNullException("hash");
            }

            if (hash.Length != 64)
            {
                throw new ArgumentException("param hash must be 64 chars long", "hash");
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

            // Only a raw 32-byte digest can match. A hex string converted to bytes by mistake
            // would be 64 bytes long and is refused here.
            if (hash.Length != 32)
            {
                throw new ArgumentException("param hash must be 256 bits (32 bytes) long", "hash");
            }

            var result = this.GetByteHash(input);

            // The bytes are compared in order, element by element, and the result is true only if
            // both lengths and all 32 values match.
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

            if (hash.Length != 32)
            {
                throw new ArgumentException("param hash must be 256 bits (32 bytes) long", "hash");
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
            // An empty stream gets past this check and is hashed like any other stream.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (hash == null)
            {
                throw new ArgumentNullException("hash");
            }

            if (hash.Length != 32)
            {
                throw new ArgumentException("param hash must be 256 bits (32 bytes) long", "hash");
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
            // The work runs on a thread-pool task. An argument exception is therefore not thrown
            // by this call; it is stored in the task and raised when the task is awaited or its
            // Result is read.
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
            // The stream is read on another thread, so the caller must not move its position or
            // dispose it until the task has finished.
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
