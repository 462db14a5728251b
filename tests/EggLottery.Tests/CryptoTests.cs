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
    }
}
