/*
 * xUnit tests pin down the contracts of the Aes, Rsa and hashing classes: their round trips, the
 * input they refuse, and which exception type each refusal uses. The alias keeps Aes meaning the
 * library class rather than the one in System.Security.Cryptography.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Syrevik.Encryption.Asymmetrical;
using Syrevik.Encryption.Hashing;
using Syrevik.Encryption.Symmetrical;
using Xunit;
using Aes = Syrevik.Encryption.Symmetrical.Aes;

public class AesTests {
    [Fact]
    public void TextEncryptedWithAPasswordDecryptsOnlyWithIt() {
        var aes = new Aes();
        string cipher = aes.Encrypt("Top secret, árvíztűrő", "pass word");

        Assert.NotEqual("Top secret, árvíztűrő", cipher);
        Assert.Equal("Top secret, árvíztűrő", aes.Decrypt(cipher, "pass word"));

        // A wrong password may either throw CryptographicException or yield other text; both pass,
        // and a throw leaves null, which also differs from the plain text.
        string wrong = null;
        try {
            wrong = aes.Decrypt(cipher, "other word");
        } catch (CryptographicException) {
        }
        Assert.NotEqual("Top secret, árvíztűrő", wrong);
    }

    [Fact]
    public void EncryptedStreamIsRewoundAndDecryptsBack() {
        // An eleven-character salt is accepted, while the five-character "short" below is refused.
        var aes = new Aes("my own salt");
        var plain = new MemoryStream(Encoding.UTF8.GetBytes("stream content"));

        using (var cipher = aes.Encrypt(plain, "pw"))
        using (var back = aes.Decrypt(cipher, "pw")) {
            // The decrypted stream comes back at position 0, so it can be read without seeking.
            Assert.Equal(0, back.Position);
            Assert.Equal("stream content", new StreamReader(back).ReadToEnd());
        }
    }

    [Fact]
    public void RefusesEmptyInputShortSaltAndFewIterations() {
        var aes = new Aes();
        // Empty strings and empty arrays count as missing and give ArgumentNullException, like
        // null.
        Assert.Throws<ArgumentNullException>(() => aes.Encrypt("", "pw"));
        Assert.Throws<ArgumentNullException>(() => aes.Encrypt("text", ""));
        Assert.Throws<ArgumentNullException>(() => aes.Encrypt(new byte[0], "pw"));
        Assert.Throws<ArgumentNullException>(() => aes.Decrypt((string)null, "pw"));
        Assert.Throws<ArgumentOutOfRangeException>(() => new Aes("short"));
        Assert.Throws<ArgumentOutOfRangeException>(() => aes.Iterations = 499);
    }
}

public class RsaTests {
    [Fact]
    public void GeneratedPairRoundTripsAndPublicKeyAloneOnlyEncrypts() {
        var pair = new Rsa(1024);
        Assert.Equal("message", pair.Decrypt(pair.Encrypt("message")));

        // Built from the public key only: it can encrypt for the pair's owner, but Decrypt throws
        // InvalidOperationException.
        var publicOnly = new Rsa(1024, pair.PublicKey);
        string cipher = publicOnly.Encrypt("for the owner");

        Assert.Equal("for the owner", pair.Decrypt(cipher));
        Assert.Throws<InvalidOperationException>(() => publicOnly.Decrypt(cipher));
    }

    [Fact]
    public void KeySizeMustBeBetween384And16384InStepsOf8() {
        // 376 lies under 384, 16392 lies over 16384, and 1020 is not a multiple of 8 (1020 / 8 =
        // 127.5).
        Assert.Throws<ArgumentOutOfRangeException>(() => new Rsa(376, false));
        Assert.Throws<ArgumentOutOfRangeException>(() => new Rsa(16392, false));
        Assert.Throws<ArgumentOutOfRangeException>(() => new Rsa(1020, false));

        var rsa = new Rsa(1000, false);
        Assert.Throws<ArgumentOutOfRangeException>(() => rsa.KeySize = 1001);
        rsa.KeySize = 384;
        Assert.Equal(384, rsa.KeySize);
    }

    [Fact]
    public void RefusesMissingKeysAndDataPastTheKeySize() {
        // Built with false, this instance has no key, so Encrypt throws InvalidOperationException
        // rather than an argument error.
        var empty = new Rsa(1024, false);
        Assert.Throws<InvalidOperationException>(() => empty.Encrypt("text"));

        var rsa = new Rsa(1024);
        // 129 characters exceed what a 1024-bit (128-byte) key takes.
        Assert.Throws<ArgumentOutOfRangeException>(() => rsa.Encrypt(new string('x', 129)));
        // The lambda discards the returned task, so this passes only if EncryptAsync throws at the
        // call rather than faulting the task.
        Assert.IsType<ArgumentOutOfRangeException>(Record.Exception(() => { rsa.EncryptAsync(new byte[129]); }));
        // A whitespace-only string counts as missing input.
        Assert.Throws<ArgumentNullException>(() => rsa.Decrypt(" "));
        Assert.Throws<ArgumentNullException>(() => rsa.Decrypt(new byte[0]));
    }
}

public class HashingTests {
    public static IEnumerable<object[]> Algorithms() {
        yield return new object[] { new MD5Hash(), 16 };
        yield return new object[] { new SHA1Hash(), 20 };
        yield return new object[] { new SHA256Hash(), 32 };
        yield return new object[] { new SHA512Hash(), 64 };
    }

    public static IEnumerable<object[]> Hashers() {
        return Algorithms().Select(algorithm => new[] { algorithm[0] });
    }

    [Theory, MemberData(nameof(Algorithms))]
    public void HashThenVerify(IHashing hasher, int size) {
        string hash = hasher.GetHash("some text");
        byte[] bytes = hasher.GetByteHash("some text");

        // Two hex characters per byte, e.g. SHA256's 32 bytes give 64 characters.
        Assert.Equal(size * 2, hash.Length);
        Assert.Equal(BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant(), hash);
        Assert.True(hasher.VerifyHash("some text", hash));
        // Verifying accepts the hex text in either case.
        Assert.True(hasher.VerifyHash("some text", hash.ToUpperInvariant()));
        Assert.False(hasher.VerifyHash("other text", hash));
        Assert.True(hasher.VerifyHash("some text", bytes));
        Assert.False(hasher.VerifyHash("other text", bytes));
    }

    [Theory, MemberData(nameof(Algorithms))]
    public void RefusesEmptyInputAndHashesOfTheWrongLength(IHashing hasher, int size) {
        Assert.Throws<ArgumentNullException>(() => hasher.GetHash(""));
        Assert.Throws<ArgumentNullException>(() => hasher.GetHash(new byte[0]));
        // One character short of a full hex digest; ThrowsAny also accepts subclasses such as
        // ArgumentNullException.
        Assert.ThrowsAny<ArgumentException>(() => hasher.VerifyHash("text", new string('0', size * 2 - 1)));
        Assert.ThrowsAny<ArgumentException>(() => hasher.VerifyHash("text", new byte[size + 1]));
    }

    [Theory, MemberData(nameof(Hashers))]
    public void StreamIsHashedFromItsPositionToTheEnd(IHashing hasher) {
        var stream = new MemoryStream(Encoding.UTF8.GetBytes("xxpayload"));
        // Skipping "xx" leaves "payload", so only the bytes from the position onward are hashed.
        stream.Position = 2;

        Assert.Equal(hasher.GetHash("payload"), hasher.GetHash(stream));
        Assert.Equal(stream.Length, stream.Position);
        // An empty stream is hashed and verified, unlike the empty string and array refused above.
        Assert.True(hasher.VerifyHash(new MemoryStream(), hasher.GetHash(new MemoryStream())));
    }
}
