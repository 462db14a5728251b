using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using App.Core;
using Xunit;

namespace EggLottery.Tests
{
    // The cipher wrapper, the big-number kernel and the RSA signature check of App.Core, with throwaway keys only.
    public class CryptoTests
    {
        private static object Ops(string method, params object[] args)
        {
            Type ops = typeof(BigMath).GetNestedType("BigMathOps", BindingFlags.NonPublic);
            return ops.GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }

        private static uint Value(object number)
        {
            return (uint)((BigMath.BigNumber)number).Value;
        }

        [Fact]
        public void GcdAndModularInverse()
        {
            Assert.Equal(6u, Value(Ops("Gcd", (BigMath.BigNumber)48, (BigMath.BigNumber)18)));
            Assert.Equal(2863311541u, Value(Ops("ModularInverse", (BigMath.BigNumber)3, new BigMath.BigNumber(new byte[] { 0x01, 0x00, 0x00, 0x00, 0x0F }))));
            Assert.Equal(7u, Value(Ops("ModularInverse", (BigMath.BigNumber)3, (BigMath.BigNumber)10)));
            var noInverse = Assert.Throws<TargetInvocationException>(() => Ops("ModularInverse", (BigMath.BigNumber)2, new BigMath.BigNumber(new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00 })));
            Assert.Equal("No inverse!", noInverse.InnerException.Message);
        }

        [Fact]
        public void RsaEncryptsAndDecryptsRawBlocks()
        {
            var rsa = new BigMath.CustomRsaProvider(16);
            rsa.ImportParameters(new RSAParameters { Modulus = new byte[] { 0x0C, 0xA1 }, Exponent = new byte[] { 0x11 }, D = new byte[] { 0x0A, 0xC1 } });
            Assert.Equal(new byte[] { 0x0A, 0xE6 }, rsa.EncryptValue(new byte[] { 0x00, 0x41 }));
            Assert.Equal(new byte[] { 0x00, 0x41 }, rsa.DecryptValue(new byte[] { 0x0A, 0xE6 }));
            Assert.Throws<ArgumentException>(() => rsa.EncryptValue(new byte[] { 0x0C, 0xA1 }));
        }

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

        [Fact]
        public void CipherWrapperRoundTrips()
        {
            var cipher = new BigMath();
            byte[] plain = Encoding.Unicode.GetBytes("EggLottery licence text");

            byte[] encrypted = cipher.TransformStream(new MemoryStream(plain), false);
            Assert.NotEqual(plain, encrypted);
            Assert.Equal(plain, cipher.DecryptStream(new MemoryStream(encrypted), false));
            Assert.NotEqual(encrypted, cipher.TransformStream(new MemoryStream(plain), true));

            byte[] key = new byte[32];
            key[0] = 7;
            byte[] withKey = cipher.Encrypt(new MemoryStream(plain), key, false);
            Assert.Equal(plain, cipher.Decrypt(withKey, key));
        }
    }
}
