using System;
using System.IO;
using App.Core;
using Xunit;

namespace EggLottery.Tests
{
    // The INI document of App.Core (named "Csv..." there): ReportDocument, Section, CsvReader, CsvWriter.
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
            document.Write2(output);
            Assert.Equal("; top\r\n[Main]\r\nkey = value ; note\r\nquoted = a;b ; c\r\n\r\n[Other]\r\nx = 1\r\n", output.ToString());
        }

        [Fact]
        public void MalformedLinesReportTheirLineAndPosition()
        {
            var missingEnd = Assert.Throws<BigMath.CsvFormatException>(() => new BigMath.ReportDocument(new StringReader("[Main")));
            Assert.Equal("Expected section end (]) - Line: 1, Position: 6.", missingEnd.Message);

            var missingAssign = Assert.Throws<BigMath.CsvFormatException>(() => new BigMath.ReportDocument(new StringReader("[Main]\nkey\n")));
            Assert.Equal("Expected assignment operator (=) - Line: 2, Position: 4.", missingAssign.Message);
        }

        [Fact]
        public void ColonModeAndDuplicateSections()
        {
            var document = new BigMath.ReportDocument(new StringReader("[Main]\nkey: value\n"), BigMath.ParseMode.ColonSeparated);
            Assert.Equal("value", document.Sections["Main"].GetValue("key"));

            var duplicate = Assert.Throws<ArgumentException>(() => document.Sections.Add(new BigMath.Section("Main")));
            Assert.Equal("IniSection already exists", duplicate.Message);
        }
    }
}
