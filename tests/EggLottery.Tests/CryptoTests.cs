using System.IO;
using System.Security.Cryptography;
using System.Text;
using App.Core;
using Xunit;

namespace EggLottery.Tests
{
    // The RSA signature check of App.Core that the licence load uses, with a throwaway key only.
    public class CryptoTests
    {
        [Fact]
        public void VerifiesAnMd5SignatureAndRefusesATamperedOne()
        {
            byte[] data = Encoding.UTF8.GetBytes("Name=Test\nHardwareID=0000-0000");
            var custom = new BigMath.CustomRsaProvider(1024);
            byte[] signature;
            using (RSA key = RSA.Create(1024))
            {
                custom.ImportParameters(key.ExportParameters(false));
                signature = key.SignData(data, HashAlgorithmName.MD5, RSASignaturePadding.Pkcs1);
            }

            Assert.True(custom.VerifySignature(data, signature));
            data[0] ^= 1;
            Assert.False(custom.VerifySignature(data, signature));
            data[0] ^= 1;
            signature[10] ^= 1;
            Assert.False(custom.VerifySignature(data, signature));
        }

        // The cipher wrappers: what one encrypts the other decrypts; a wrong key or a broken cipher text gives no result,
        // and no cipher text from the byte wrapper.
        [Fact]
        public void CipherWrappersRoundTripAndGiveNoResultOnFailure()
        {
            byte[] data = Encoding.UTF8.GetBytes("Name=Test");
            byte[] key = new byte[32];
            var cipher = new BigMath();
            byte[] encrypted = cipher.Encrypt(new MemoryStream(data), key, false);
            Assert.Equal(encrypted, cipher.EncryptFromStream(new MemoryStream(data), key));
            Assert.Equal(data, cipher.Decrypt(encrypted, key));

            Assert.Null(cipher.Encrypt(new MemoryStream(data), new byte[5], false));
            Assert.Null(cipher.EncryptFromStream(new MemoryStream(data), new byte[5]));
            Assert.Null(cipher.Decrypt(data, key));
            Assert.ThrowsAny<System.ArgumentException>(() => cipher.EncryptBytes(data, new byte[16], new byte[5]));
        }
    }
}
