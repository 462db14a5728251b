using App.Core;
using Xunit;

namespace EggLottery.Tests
{
    public class ArgumentAndChecksumTests
    {
        [Fact]
        public void ArgumentParserReadsEveryForm()
        {
            var parser = new BigMath.KeyValueParser(new[] { "-a", "1", "/b:2", "--c=\"x y\"", "-d" });
            Assert.Equal("1", parser["a"]);
            Assert.Equal("2", parser["b"]);
            Assert.Equal("x y", parser["c"]);
            Assert.Equal("true", parser["d"]);
            Assert.Null(parser["e"]);
        }

        [Fact]
        public void Crc32OfTheCheckString()
        {
            Assert.Equal("CBF43926", BigMath.Crc32Table.ToHexString("123456789"));
        }
    }
}
