using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using App.Core;
using Xunit;

namespace EggLottery.Tests
{
    public class LicenceTests
    {
        // A licence file in the format LoadLicense reads, signed with a throwaway key instead of the licence key.
        [Fact]
        public void ALicenceNotSignedByTheLicenceKeyIsRefused()
        {
            string body = "[License]\r\nEmail=someone@example.com\r\nHardwareID=" + License.Status.GetHardwareID(true, true, false, false) + "\r\nExpirationDate=2099-01-01\r\n";
            string signature;
            using (RSA key = RSA.Create(1024))
                signature = Convert.ToBase64String(key.SignData(Encoding.Unicode.GetBytes(body), HashAlgorithmName.MD5, RSASignaturePadding.Pkcs1));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".license");
            License.Status.Licensed = true;
            License.Status.License_HardwareID = "previous";
            License.Status.KeyValueList["HardwareID"] = "previous";
            try
            {
                new BigMath().WriteEncryptedFile(signature + "\n" + body, file);
                Assert.Equal(signature + "\n" + body, new BigMath().ReadEncryptedText(file));
                License.Status.LoadLicense(file);
            }
            finally
            {
                File.Delete(file);
            }

            Assert.False(License.Status.Licensed);
            Assert.Empty(License.Status.KeyValueList);
            Assert.Equal("", License.Status.License_HardwareID);
        }

        // One CRC-32 a chosen component: CPU and board for the licence, all four when asked.
        [Fact]
        public void HardwareIdHasOnePartAChosenComponent()
        {
            Assert.Matches("^[0-9A-F]{8}-[0-9A-F]{8}$", License.Status.GetHardwareID(true, true, false, false));
            Assert.Matches("^[0-9A-F]{8}(-[0-9A-F]{8}){3}$", License.Status.GetHardwareID(true, true, true, true));
        }

        [Fact]
        public void Crc32OfTheCheckString()
        {
            Assert.Equal("CBF43926", BigMath.Crc32Table.ToHexString("123456789"));
        }
    }
}
