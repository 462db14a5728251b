using System.IO;
using App.Core;
using Xunit;

namespace EggLottery.Tests
{
    // The INI document of App.Core: ReportDocument, Section, IniReader, IniWriter.
    public class IniDocumentTests
    {
        [Fact]
        public void ReadsAndWritesBackSectionsKeysAndComments()
        {
            string text = "; top\r\n[Main]\r\nkey = value ; note\r\nquoted = \"a;b\" ; c\r\n\r\n[Other]\r\nx = 1\r\n";
            var document = new BigMath.ReportDocument(new StringReader(text));

            BigMath.Section main = document.Sections["Main"];
            Assert.Equal("value", main.GetValue("key"));
            Assert.Equal("a;b", main.GetValue("quoted"));
            Assert.Equal(new[] { "key", "quoted" }, main.GetNames());
            Assert.Equal("1", document.Sections["Other"].GetValue("x"));

            var output = new StringWriter();
            document.Write(output);
            Assert.Equal("; top\r\n[Main]\r\nkey = value ; note\r\nquoted = a;b ; c\r\n\r\n[Other]\r\nx = 1\r\n", output.ToString());
        }

        [Fact]
        public void MalformedLinesReportTheirLineAndPosition()
        {
            var missingEnd = Assert.Throws<BigMath.IniFormatException>(() => new BigMath.ReportDocument(new StringReader("[Main")));
            Assert.Equal("Expected section end (]) - Line: 1, Position: 6.", missingEnd.Message);

            var missingAssign = Assert.Throws<BigMath.IniFormatException>(() => new BigMath.ReportDocument(new StringReader("[Main]\nkey\n")));
            Assert.Equal("Expected assignment operator (=) - Line: 2, Position: 4.", missingAssign.Message);

            var keyBeforeSection = Assert.Throws<BigMath.IniFormatException>(() => new BigMath.ReportDocument(new StringReader("key = 1\n[Main]\n")));
            Assert.Equal("Expected section start ([)", keyBeforeSection.Message);
        }

        // LoadLicense reads the [License] section: a repeated section replaces the earlier one.
        [Fact]
        public void ARepeatedSectionReplacesTheEarlierOne()
        {
            var document = new BigMath.ReportDocument(new StringReader("[License]\r\nHardwareID=A\r\n[License]\r\nEmail=x\r\n"));
            Assert.Null(document.Sections["License"].GetValue("HardwareID"));
            Assert.Equal("x", document.Sections["License"].GetValue("Email"));
        }
    }
}
