/*
 * Parses INI text one character at a time from a TextReader, and holds a parsed section's entries.
 * ReadSection and ReadKey set the entry kind and fill nameBuilder. ReadKey also fills valueBuilder
 * through ReadValue, then hands the rest of the line to ReadTrailingComment. All reading goes
 * through ReadChar and PeekChar, so the line and column counters stay in step with the text. A
 * line ends at LF or at end of input, and malformed lines raise IniFormatException with a message
 * taken from the string table. Section keeps its name, an optional comment and a column collection
 * that every lookup goes through.
 */
using System;
using System.IO;
using System.Text;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        internal partial class IniReader : IDisposable
        {
            /// <summary>
            /// Replaces the builder's content with the same text minus trailing whitespace, since
            /// TrimEnd with null trims white-space characters; leading whitespace is kept.
            /// </summary>
            private void AppendTrimmed(StringBuilder builder)
            {
                string text = builder.ToString();
                RemoveChars(builder, 0, GetBuilderLength(builder));
                AppendString(builder, TrimEndChars(text, null));
            }

            /// <summary>
            /// Name characters pile up until the first assign delimiter, and reaching LF or end of
            /// input first throws, naming the first configured delimiter in the message. The name
            /// is trimmed only after the value and trailing comment are read, so spaces before the
            /// delimiter are dropped.
            /// </summary>
            private void ReadKey()
            {
                this.state = EntryKind.KeyValue;
                while (true)
                {
                    int num = this.PeekChar();
                    if (this.IsAssignDelimiter(num))
                    {
                        // Consumes the delimiter so that ReadValue starts on the value text.
                        this.ReadChar();
                        this.ReadValue();
                        this.ReadTrailingComment();
                        this.AppendTrimmed((StringBuilder) this.nameBuilder);
                        return;
                    }
                    if (this.IsEndOfLine(num))
                    {
                        throw new IniFormatException(this, (string) FormatMessage(GetMessage(46476), ((char[]) this.assignDelimiters)[0]));
                    }
                    AppendChar(this.nameBuilder, (char) this.ReadChar());
                }
            }

            /// <summary>
            /// count tracks non-whitespace characters, so a quote opens a quoted value only when it
            /// is the first of them, and any later quote is consumed and ends the value. For
            /// example `x"y` gives "x", while `  "a b" ; c` gives "a b" with its inner space kept.
            /// LF, end of input and an accepted comment delimiter stop the loop without being
            /// consumed, which leaves them for ReadTrailingComment.
            /// </summary>
            private void ReadValue()
            {
                bool inQuotes = false;
                int count = 0;
                // SkipWhitespace stops before LF, so an empty value does not swallow the next
                // line.
                this.SkipWhitespace();
                while (true)
                {
                    int num = this.PeekChar();
                    if (!this.IsWhitespace(num))
                    {
                        count++;
                    }
                    if (num == '"')
                    {
                        this.ReadChar();
                        // A closing quote, or a quote that follows other text, is consumed but
                        // never appended.
                        if (inQuotes || (count != 1))
                        {
                            break;
                        }
                        inQuotes = true;
                        continue;
                    }
                    // An opening quote with no closing quote on the same line is a format error.
                    if (inQuotes && this.IsEndOfLine(num))
                    {
                        throw new IniFormatException(this, (string) GetMessage(46548));
                    }
                    // A backslash followed only by spaces, tabs or CR up to LF joins the next
                    // line, and the backslash, that whitespace and the LF are all dropped. For
                    // example "abc \" CR LF "def" yields "abc def". CR is always dropped; if no LF
                    // follows, the backslash and the spaces or tabs collected in pending go into
                    // the value.
                    if (this.lineContinuation && (num == '\\'))
                    {
                        StringBuilder pending = new StringBuilder();
                        AppendChar(pending, (char) this.ReadChar());
                        while ((this.PeekChar() != 10) && this.IsWhitespace(this.PeekChar()))
                        {
                            if (this.PeekChar() == 13)
                            {
                                this.ReadChar();
                            }
                            else
                            {
                                AppendChar(pending, (char) this.ReadChar());
                            }
                        }
                        if (this.PeekChar() == 10)
                        {
                            this.ReadChar();
                            continue;
                        }
                        AppendString(this.valueBuilder, pending.ToString());
                    }
                    // A comment delimiter ends the value only outside quotes and only when
                    // acceptCommentAfterKey is set; otherwise it is kept as value text.
                    if (!inQuotes && this.acceptCommentAfterKey && this.IsCommentDelimiter(num))
                    {
                        break;
                    }
                    if (this.IsEndOfLine(num))
                    {
                        break;
                    }
                    AppendChar(this.valueBuilder, (char) this.ReadChar());
                }
                // Quoted values keep their trailing whitespace, while unquoted ones are trimmed.
                if (!inQuotes)
                {
                    this.AppendTrimmed((StringBuilder) this.valueBuilder);
                }
            }

            /// <summary>
            /// Consumes the opening character, collects the name up to ']', and throws if the line
            /// ends first. SkipLine then discards the ']' and everything after it on the line,
            /// including any comment. Only trailing whitespace of the name is trimmed.
            /// </summary>
            private void ReadSection()
            {
                this.state = EntryKind.Section;
                this.ReadChar();
                int num = this.PeekChar();
                while (num != ']')
                {
                    if (this.IsEndOfLine(num))
                    {
                        throw new IniFormatException(this, (string) GetMessage(46604));
                    }
                    AppendChar(this.nameBuilder, (char) this.ReadChar());
                    num = this.PeekChar();
                }
                this.SkipLine();
                this.AppendTrimmed((StringBuilder) this.nameBuilder);
            }

            /// <summary>
            /// Text before a comment delimiter, such as characters after a closing quote, is
            /// discarded. When a delimiter is found, ignoreComments decides whether the comment is
            /// skipped or read by ReadComment. If the line ends first, its LF has already been
            /// consumed.
            /// </summary>
            private void ReadTrailingComment()
            {
                int num = this.ReadChar();
                while (!this.IsEndOfLine(num))
                {
                    if (this.IsCommentDelimiter(num))
                    {
                        if (this.ignoreComments)
                        {
                            this.SkipLine();
                        }
                        else
                        {
                            this.ReadComment();
                        }
                        return;
                    }
                    num = this.ReadChar();
                }
            }

            /// <summary>
            /// Consumes up to and including the next LF, or until end of input.
            /// </summary>
            internal void SkipLine()
            {
                int num;
                do
                {
                    num = this.ReadChar();
                }
                while (!this.IsEndOfLine(num));
            }

            /// <summary>
            /// LF advances lineNumber and resets columnNumber to 1. Every other value, including
            /// the end-of-input value -1, advances the column.
            /// </summary>
            private int ReadChar()
            {
                int num = ReadFromReader(this.reader);
                if (num == 10)
                {
                    this.lineNumber++;
                    this.columnNumber = 1;
                }
                else
                {
                    this.columnNumber++;
                }
                return num;
            }

            /// <summary>
            /// Peek returns -1 at end of input, which IsEndOfLine treats as a line end.
            /// </summary>
            private int PeekChar()
            {
                return PeekFromReader(this.reader);
            }

            private bool IsCommentDelimiter(int c)
            {
                return this.ContainsChar((char[]) this.commentDelimiters, c);
            }

            private bool IsAssignDelimiter(int c)
            {
                return this.ContainsChar((char[]) this.assignDelimiters, c);
            }

            /// <summary>
            /// Linear scan. Since c is an int, -1 never matches a delimiter.
            /// </summary>
            private bool ContainsChar(char[] chars, int c)
            {
                for (int num = 0; num < chars.Length; num++)
                {
                    if (c == chars[num])
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// CR counts as whitespace, so CRLF lines still end on LF and the CR is removed by
            /// trimming or skipping.
            /// </summary>
            private bool IsWhitespace(int c)
            {
                if ((c == 0x20) || (c == 9) || (c == 13))
                {
                    return true;
                }
                return c == 10;
            }

            /// <summary>
            /// Returns before LF without consuming it, so callers still see the line end.
            /// </summary>
            private void SkipWhitespace()
            {
                while (this.IsWhitespace(this.PeekChar()))
                {
                    if (this.IsEndOfLine(this.PeekChar()))
                    {
                        return;
                    }
                    this.ReadChar();
                }
            }

            /// <summary>
            /// Only LF and end of input end a line; a lone CR does not.
            /// </summary>
            private bool IsEndOfLine(int c)
            {
                return ((c == 10) || (c == -1));
            }

            /// <summary>
            /// These static helpers take object parameters and cast them to their real types, so an
            /// argument of the wrong type throws InvalidCastException.
            /// </summary>
            internal static void CloseReader(object reader)
            {
                ((TextReader) reader).Close();
            }

            internal static void DisposeInstance(object instance, bool disposing)
            {
                ((IniReader) instance).Dispose(disposing);
            }

            internal static void CopyArray(object source, int sourceIndex, object destination, int destinationIndex, int length)
            {
                Array.Copy((Array) source, sourceIndex, (Array) destination, destinationIndex, length);
            }

            /// <summary>
            /// Looks up a message by numeric id in the shared string table, and is used for
            /// format-error texts.
            /// </summary>
            internal static object GetMessage(int id)
            {
                return ResourceHost.StringTable.GetString(id);
            }

            internal static void SuppressFinalizer(object instance)
            {
                GC.SuppressFinalize(instance);
            }

            internal static int GetBuilderLength(object builder)
            {
                return ((StringBuilder) builder).Length;
            }

            internal static object RemoveChars(object builder, int startIndex, int length)
            {
                return ((StringBuilder) builder).Remove(startIndex, length);
            }

            internal static object AppendChar(object builder, char value)
            {
                return ((StringBuilder) builder).Append(value);
            }

            internal static object TrimEndChars(object text, object trimChars)
            {
                return ((string) text).TrimEnd((char[]) trimChars);
            }

            internal static object AppendString(object builder, object value)
            {
                return ((StringBuilder) builder).Append((string) value);
            }

            internal static object FormatMessage(object format, object arg)
            {
                return string.Format((string) format, arg);
            }

            internal static int ReadFromReader(object reader)
            {
                return ((TextReader) reader).Read();
            }

            internal static int PeekFromReader(object reader)
            {
                return ((TextReader) reader).Peek();
            }
        }

        internal sealed partial class Section
        {
            /// <summary>
            /// Holds the section's entries; key lookups, index access and the count all go through
            /// this collection.
            /// </summary>
            private ColumnCollection columns = new ColumnCollection();
            private string name = "";
            private string comment;
            private int counter;

            /// <summary>
            /// comment may be null, and the one-argument constructor passes null.
            /// </summary>
            public Section(string name, string comment)
            {
                this.name = name;
                this.comment = comment;
            }

            public Section(string name) : this(name, null)
            {
            }

            public string Name
            {
                get
                {
                    return this.name;
                }
            }

            public string GetComment()
            {
                return this.comment;
            }

            public int GetCount()
            {
                return GetCount(this.columns);
            }

            /// <summary>
            /// ContainsKey is checked first, so a missing key returns null instead of reaching
            /// GetEntry.
            /// </summary>
            public string GetValue(string key)
            {
                if (!this.ContainsKey(key))
                {
                    return null;
                }
                IniItem value = (IniItem) GetEntry(this.columns, key);
                return (string) GetEntryValue(value);
            }

            public IniItem GetField(int index)
            {
                return (IniItem) GetEntryAt(this.columns, index);
            }
        }
    }
}
