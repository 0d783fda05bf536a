using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Syrevik.Encryption.Asymmetrical
{
    /// <summary>
    /// Keeps a key pair as XML strings. Every operation creates a new provider and loads the key it
    /// needs, so no provider instance outlives a single call.
    /// </summary>
    public class Rsa : IAsymmetrical
    {
        /// <summary>
        /// Default 2048 bits, the same value the parameterless constructor passes on.
        /// </summary>
        private int _keySize = 2048;
        private Encoding _encoding = Encoding.UTF8;
        private string _privateKey;
        private string _publicKey;

        /// <summary>
        /// Gets or sets the encoding.
        /// Possible values are UTF8, ASCII, Unicode, 
        /// BigEndianUnicode, UTF32, UTF7 and Default
        /// </summary>
        /// <value>
        /// The encoding.
        /// </value>
        public Encoding Encoding
        {
            // Used for both directions of string conversion. Text encrypted under one encoding
            // must be decrypted with the same one, or the recovered string will differ.
            get { return _encoding; }
            set
            {
                // Null is rejected here, so string operations can always rely on a usable
                // encoding.
                if (value == null) { throw new ArgumentNullException(nameof(value), "Encoding cannot be null."); }
                _encoding = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the key.
        /// This size is the size in bits.
        /// </summary>
        /// <value>
        /// The size of the key.
        /// </value>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// KeySize must be atleast 384 bits.
        /// or
        /// KeySize must be at most 16384 bits.
        /// or
        /// KeySize must be devisible by 8.
        /// </exception>
        public int KeySize
        {
            get { return _keySize; }
            set
            {
                // Accepted range is 384 to 16384 bits in steps of 8. For example, 1000 passes but
                // 1001 fails. The order of the checks decides which message is reported.
                if (value < 384) { throw new ArgumentOutOfRangeException(nameof(value), "KeySize must be atleast 384 bits."); }
                if (value > 16384) { throw new ArgumentOutOfRangeException(nameof(value), "KeySize must be at most 16384 bits."); }
                if (value % 8 != 0) { throw new ArgumentOutOfRangeException(nameof(value), "KeySize must be devisible by 8."); }

                // Changing the size after keys exist does not regenerate them. Only the field
                // changes, and later providers are created with the new size.
                _keySize = value;
            }
        }

        /// <summary>
        /// Gets or sets the private key.
        /// </summary>
        /// <value>
        /// The private key.
        /// </value>
        public string PrivateKey
        {
            get { return _privateKey; }
            // No validation on assignment. A null or blank key is caught only when an operation
            // that needs it runs.
            set { _privateKey = value; }
        }

        /// <summary>
        /// Gets or sets the public key.
        /// </summary>
        /// <value>
        /// The public key.
        /// </value>
        public string PublicKey
        {
            get { return _publicKey; }
            // Not validated here either. Encrypt rejects a blank public key when it is called.
            set { _publicKey = value; }
        }

        /// <summary>
        /// Generates a fresh 2048-bit pair.
        /// </summary>
        public Rsa()
            : this(2048)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rsa"/> class.
        /// </summary>
        /// <param name="keySize">Size of the key.
        /// This size is the size in bits.
        /// </param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// KeySize must be atleast 384 bits.
        /// or
        /// KeySize must be at most 16384 bits.
        /// or
        /// KeySize must be devisible by 8.
        /// </exception>
        public Rsa(int keySize)
            : this(keySize, true)
        {
            // These checks repeat the ones in the chained constructor, which has already run by
            // this point. They cannot fail here because that constructor would have thrown first.
            if (keySize < 384) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be atleast 384 bits."); }
            if (keySize > 16384) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be at most 16384 bits."); }
            if (keySize % 8 != 0) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be devisible by 8."); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rsa"/> class.
        /// </summary>
        /// <param name="keySize">Size of the key.
        /// This size is the size in bits.
        /// </param>
        /// <param name="generateKeys">if set to <c>true</c> [generate keys].</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// KeySize must be atleast 384 bits.
        /// or
        /// KeySize must be at most 16384 bits.
        /// or
        /// KeySize must be devisible by 8.
        /// </exception>
        public Rsa(int keySize, bool generateKeys)
        {
            // The same limits as the KeySize setter. They are repeated here because the field
            // below is assigned directly and bypasses the setter.
            if (keySize < 384) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be atleast 384 bits."); }
            if (keySize > 16384) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be at most 16384 bits."); }
            if (keySize % 8 != 0) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be devisible by 8."); }

            // Written straight to the field, so the checks above are the only guard on this value.
            _keySize = keySize;
            // With false, both keys stay null until they are assigned or imported. Encrypt and
            // Decrypt throw InvalidOperationException until then.
            if (generateKeys)
            {
                // Both XML strings come from the same provider, so they describe one matching
                // pair. The private export also contains the public parameters.
                using (var provider = new RSACryptoServiceProvider(KeySize))
                {
                    _privateKey = provider.ToXmlString(true); //Already returns a string
                    _publicKey = provider.ToXmlString(false); //Already returns a string
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rsa"/> class.
        /// </summary>
        /// <param name="keySize">Size of the key in bits</param>
        /// <param name="key">The key.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// KeySize must be atleast 384 bits.
        /// or
        /// KeySize must be at most 16384 bits.
        /// or
        /// KeySize must be devisible by 8.
        /// </exception>
        public Rsa(int keySize, string key)
            : this(keySize, false)
        {
            // The chained constructor has already validated keySize and skipped key generation, so
            // these checks cannot fail here.
            if (keySize < 384) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be atleast 384 bits."); }
            if (keySize > 16384) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be at most 16384 bits."); }
            if (keySize % 8 != 0) { throw new ArgumentOutOfRangeException(nameof(keySize), "KeySize must be devisible by 8."); }

            // FromXmlString replaces the key that this provider was created with. The KeySize
            // field keeps the constructor's value, whatever size the imported key really is.
            using (var provider = new RSACryptoServiceProvider(KeySize))
            {
                // A malformed or null key throws from here, and the instance is never returned.
                provider.FromXmlString(key);
                // When only public parameters are imported, _privateKey stays null. Decrypt then
                // throws InvalidOperationException.
                if (!provider.PublicOnly) _privateKey = provider.ToXmlString(true);
                // The public part is exported in both cases, so encryption works with either kind
                // of imported key.
                _publicKey = provider.ToXmlString(false);
            }
        }

        /// <summary>
        /// Encrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>The encrypted data</returns>
        /// <exception cref="System.InvalidOperationException">The public key cannot be null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Data cannot be bigger then the keysize.</exception>
        public string Encrypt(string data)
        {
            // Empty text is allowed here, but Decrypt(string) rejects a blank argument.
            if (data == null) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            // A public-only instance can encrypt. Only PublicKey is needed.
            if (string.IsNullOrWhiteSpace(PublicKey)) { throw new InvalidOperationException("The public key cannot be null."); }

            // The byte count depends on Encoding. OAEP takes 42 bytes of the key, so at 2048 bits
            // the limit checked here is 2048 / 8 - 42 = 214 bytes, and a UTF-8 string with many
            // multi-byte characters can fail with fewer than 214 characters.
            if (Encoding.GetByteCount(data) > KeySize / 8 - 42) { throw new ArgumentOutOfRangeException(nameof(data), "Data cannot be bigger then the keysize."); }

            using (var provider = new RSACryptoServiceProvider(KeySize))
            {
                provider.FromXmlString(PublicKey);

                // Encoded with the same Encoding that was measured above, so the bytes that are
                // checked are the bytes that are encrypted.
                byte[] bytes = Encoding.GetBytes(data);
                // The true argument selects OAEP padding. Decrypt also passes true, and both sides
                // must agree for decryption to succeed.
                byte[] encrypted = provider.Encrypt(bytes, true);
                // Returned as Base64, which is the format Decrypt(string) expects as input.
                return Convert.ToBase64String(encrypted);
            }
        }

        /// <summary>
        /// Encrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>The encrypted data</returns>
        /// <exception cref="System.InvalidOperationException">The public key cannot be null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Data cannot be bigger then the keysize.</exception>
        public byte[] Encrypt(byte[] data)
        {
            if (data == null) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            if (string.IsNullOrWhiteSpace(PublicKey)) { throw new InvalidOperationException("The public key cannot be null."); }

            // Limits the raw length to KeySize / 8 - 42 bytes, as OAEP takes 42 bytes of the key,
            // for example 214 bytes at 2048 bits.
            if (data.Length > KeySize / 8 - 42) { throw new ArgumentOutOfRangeException(nameof(data), "Data cannot be bigger then the keysize."); }

            using (var provider = new RSACryptoServiceProvider(KeySize))
            {
                provider.FromXmlString(PublicKey);

                // Uses OAEP, matching Decrypt(byte[]).
                return provider.Encrypt(data, true);
            }
        }

        /// <summary>
        /// Decrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>The decrypted data</returns>
        /// <exception cref="System.InvalidOperationException">The private key cannot be null.</exception>
        public string Decrypt(string data)
        {
            // Empty and whitespace-only input is reported as ArgumentNullException, the same as
            // null.
            if (string.IsNullOrWhiteSpace(data)) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            // Needs the full private XML. An instance created from a public key alone always fails
            // here.
            if (string.IsNullOrWhiteSpace(PrivateKey)) { throw new InvalidOperationException("The private key cannot be null."); }

            using (var provider = new RSACryptoServiceProvider(KeySize))
            {
                provider.FromXmlString(PrivateKey);

                // Throws FormatException if the input is not valid Base64.
                byte[] bytes = Convert.FromBase64String(data);
                // Throws CryptographicException if the data was not produced with the matching
                // public key and OAEP.
                byte[] decrypted = provider.Decrypt(bytes, true);
                // The bytes are decoded with the current Encoding, so it must match the encoding
                // used when encrypting.
                return Encoding.GetString(decrypted);
            }
        }

        /// <summary>
        /// Decrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>The decrypted data</returns>
        /// <exception cref="System.InvalidOperationException">The private key cannot be null.</exception>
        public byte[] Decrypt(byte[] data)
        {
            // An empty array is rejected with ArgumentNullException, the same as null.
            if (data == null || data.Length == 0) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            if (string.IsNullOrWhiteSpace(PrivateKey)) { throw new InvalidOperationException("The private key cannot be null."); }

            using (var provider = new RSACryptoServiceProvider(KeySize))
            {
                provider.FromXmlString(PrivateKey);

                // OAEP, matching Encrypt(byte[]).
                return provider.Decrypt(data, true);
            }
        }

        /// <summary>
        /// Encrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>The encrypted data</returns>
        /// <exception cref="System.InvalidOperationException">The public key cannot be null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Data cannot be bigger then the keysize.</exception>
        public Task<string> EncryptAsync(string data)
        {
            // Validation is repeated before Task.Run so that bad arguments throw at the call site
            // instead of inside the returned task. Encrypt checks again when the task runs.
            if (data == null) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            if (string.IsNullOrWhiteSpace(PublicKey)) { throw new InvalidOperationException("The public key cannot be null."); }

            if (Encoding.GetByteCount(data) > KeySize / 8 - 42) { throw new ArgumentOutOfRangeException(nameof(data), "Data cannot be bigger then the keysize."); }

            // Runs on a thread-pool thread. Errors raised by the provider surface only when the
            // task is awaited.
            return Task.Run(() => Encrypt(data));
        }

        /// <summary>
        /// Encrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// The encrypted data
        /// </returns>
        /// <exception cref="System.InvalidOperationException">The public key cannot be null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Data cannot be bigger then the keysize.</exception>
        public Task<byte[]> EncryptAsync(byte[] data)
        {
            // Checks are done up front so that argument errors are thrown synchronously, before
            // any task exists.
            if (data == null) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            if (string.IsNullOrWhiteSpace(PublicKey)) { throw new InvalidOperationException("The public key cannot be null."); }

            if (data.Length > KeySize / 8 - 42) { throw new ArgumentOutOfRangeException(nameof(data), "Data cannot be bigger then the keysize."); }

            return Task.Run(() => Encrypt(data));
        }

        /// <summary>
        /// Decrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// The decrypted data
        /// </returns>
        /// <exception cref="System.InvalidOperationException">The private key cannot be null.</exception>
        public Task<string> DecryptAsync(string data)
        {
            // Argument and key problems throw immediately. Base64 and decryption failures arrive
            // through the task.
            if (string.IsNullOrWhiteSpace(data)) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            if (string.IsNullOrWhiteSpace(PrivateKey)) { throw new InvalidOperationException("The private key cannot be null."); }

            return Task.Run(() => Decrypt(data));
        }

        /// <summary>
        /// Decrypts the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>
        /// The decrypted data
        /// </returns>
        /// <exception cref="System.InvalidOperationException">The private key cannot be null.</exception>
        public Task<byte[]> DecryptAsync(byte[] data)
        {
            // Validated before the work is queued, so the caller sees these exceptions directly.
            if (data == null || data.Length == 0) { throw new ArgumentNullException(nameof(data), "The data cannot be null."); }

            if (string.IsNullOrWhiteSpace(PrivateKey)) { throw new InvalidOperationException("The private key cannot be null."); }

            // Decrypt(byte[]) repeats these checks on the worker thread.
            return Task.Run(() => Decrypt(data));
        }
    }
}
