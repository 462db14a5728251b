/*
 * Reads INI-style text into a registry of sections plus a list of comment lines that come before
 * the first section header, and reports format errors with an exception that can carry a line and
 * column. OpenReader sets up an IniReader for a parse mode, and ReadEntries then drains that
 * reader and closes it, so a reader is used for one pass only. The many object-typed static
 * helpers each cast their arguments to IniReader, IniWriter, Section, HandlerRegistry, ArrayList
 * or IEnumerator and forward a single call. A wrong argument type makes any of them throw
 * InvalidCastException.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        internal sealed partial class ReportDocument
        {
            /// <summary>
            /// Takes each line in turn and acts on its kind. A section header opens a new current
            /// section. A key is stored in the current section. A comment goes either to the
            /// current section or, before any header, to itemList, so the original order of
            /// comments is kept.
            /// </summary>
            private void ReadEntries(IniReader reader)
            {
                // Set once the first header is read, so from then on it is true exactly when
                // section is non-null.
                bool inSection = false;
                Section section = null;

                // Comments are turned on here so comment lines reach the Comment case below
                // instead of being dropped.
                reader.SetIgnoreComments(false);
                while (reader.HasMoreLines())
                {
                    switch (reader.GetLineKind())
                    {
                        case EntryKind.Section:
                            inSection = true;
                            // A repeated header replaces the earlier section of that name. For
                            // "[a] x=1" followed later by "[a] y=2", the old section is removed
                            // and a new one is added, so the registry keeps only the second,
                            // holding y=2.
                            if (FindSection(sectionList, reader.Name) != null)
                            {
                                RemoveSection(sectionList, reader.Name);
                            }
                            section = new Section(reader.Name, reader.GetComment());
                            AddSection(sectionList, section);
                            break;
                        // A key is only valid after a header. A key on the first line fails at
                        // once with IniFormatException.
                        case EntryKind.Key:
                            if (section == null)
                            {
                                throw new IniFormatException("Expected section start ([)");
                            }
                            section.SetEntry(reader.Name, reader.GetEntryValue(), reader.GetComment());
                            break;
                        case EntryKind.Comment:
                            // When inSection is true, section was assigned by an earlier header,
                            // so the call below has a target.
                            if (inSection)
                            {
                                section.AddUnnamedEntry(reader.GetComment());
                            }
                            else
                            {
                                AddItem(itemList, reader.GetComment());
                            }
                            break;
                    }
                }
                // The reader is closed after the last line, so callers must not read from it
                // again.
                reader.Close();
            }

            /// <summary>
            /// Any mode other than the two handled here leaves the reader's default settings in
            /// place. Both ColonSeparated and Trimmed turn off comments after a key. ColonSeparated
            /// also makes ':' the only assignment delimiter, and Trimmed enables line continuation.
            /// </summary>
            private IniReader OpenReader(TextReader textReader, ParseMode mode)
            {
                IniReader reader = new IniReader(textReader);
                switch (mode)
                {
                    case ParseMode.ColonSeparated:
                        reader.SetAcceptCommentAfterKey(false);
                        reader.SetAssignDelimiters(new[] { ':' });
                        break;
                    case ParseMode.Trimmed:
                        reader.SetAcceptCommentAfterKey(false);
                        reader.SetLineContinuation(true);
                        break;
                }
                return reader;
            }

            /// <summary>
            /// Returns a plain IEnumerator over the ArrayList. Call AdvanceEnumerator before each
            /// CurrentItem, because Current is undefined before the first MoveNext.
            /// </summary>
            internal static object EnumerateList(object list)
            {
                return ((ArrayList)list).GetEnumerator();
            }

            internal static object CurrentItem(object enumerator)
            {
                return ((IEnumerator)enumerator).Current;
            }

            internal static void WriteCommentLine(object writer, object text)
            {
                ((IniWriter)writer).WriteComment((string)text);
            }

            /// <summary>
            /// Returns false once the list is exhausted, which ends an enumeration loop.
            /// </summary>
            internal static bool AdvanceEnumerator(object enumerator)
            {
                return ((IEnumerator)enumerator).MoveNext();
            }

            internal static void DisposeObject(object disposable)
            {
                ((IDisposable)disposable).Dispose();
            }

            /// <summary>
            /// Used with GetListCount to visit sections by index, from 0 to Count - 1.
            /// </summary>
            internal static object GetSectionAt(object registry, int index)
            {
                return ((HandlerRegistry)registry).GetAt(index);
            }

            internal static object GetSectionName(object section)
            {
                return ((Section)section).Name;
            }

            internal static object GetSectionComment(object section)
            {
                return ((Section)section).GetComment();
            }

            internal static void WriteSectionLine(object writer, object name, object comment)
            {
                ((IniWriter)writer).WriteSection((string)name, (string)comment);
            }

            /// <summary>
            /// Used with GetSectionCount to visit a section's entries by index.
            /// </summary>
            internal static object GetSectionItem(object section, int index)
            {
                return ((Section)section).GetField(index);
            }

            /// <summary>
            /// Returns the entry's kind so a caller can choose between writing it as a key line or
            /// as a comment line.
            /// </summary>
            internal static EntryKind GetElementState(object value)
            {
                return ((IniItem)value).GetKind();
            }

            internal static object GetElementName(object value)
            {
                return ((IniItem)value).Name;
            }

            internal static object GetElementValue(object value)
            {
                return ((IniItem)value).GetValue();
            }

            internal static object GetElementComment(object value)
            {
                return ((IniItem)value).GetComment();
            }

            internal static void WriteKeyLine(object writer, object name, object value, object comment)
            {
                ((IniWriter)writer).WriteKey((string)name, (string)value, (string)comment);
            }

            internal static int GetSectionCount(object section)
            {
                return ((Section)section).GetCount();
            }

            internal static int GetListCount(object registry)
            {
                return ((HandlerRegistry)registry).Count;
            }

            /// <summary>
            /// Closes only the IniWriter. CloseWriter below closes a TextWriter, and the two calls
            /// act on different objects.
            /// </summary>
            internal static void FinishRecord(object writer)
            {
                ((IniWriter)writer).Close();
            }

            internal static void CloseWriter(object writer)
            {
                ((TextWriter)writer).Close();
            }

            internal static void SetIgnoreComments(object reader, bool ignoreComments)
            {
                ((IniReader)reader).SetIgnoreComments(ignoreComments);
            }

            internal static EntryKind GetLineKind(object reader)
            {
                return ((IniReader)reader).GetLineKind();
            }

            internal static object GetComment(object reader)
            {
                return ((IniReader)reader).GetComment();
            }

            /// <summary>
            /// Returns the index the item got in the ArrayList, following ArrayList.Add.
            /// </summary>
            internal static int AddItem(object list, object item)
            {
                return ((ArrayList)list).Add(item);
            }

            internal static void AddComment(object section, object text)
            {
                ((Section)section).AddUnnamedEntry((string)text);
            }

            internal static object GetReaderName(object reader)
            {
                return ((IniReader)reader).Name;
            }

            internal static object FindSection(object registry, object name)
            {
                return ((HandlerRegistry)registry).Find((string)name);
            }

            internal static void RemoveSection(object registry, object name)
            {
                ((HandlerRegistry)registry).Remove((string)name);
            }

            internal static void AddSection(object registry, object section)
            {
                ((HandlerRegistry)registry).Add((Section)section);
            }

            internal static object GetEntryValue(object reader)
            {
                return ((IniReader)reader).GetEntryValue();
            }

            internal static void SetEntry(object section, object name, object value, object comment)
            {
                ((Section)section).SetEntry((string)name, (string)value, (string)comment);
            }

            internal static bool HasMoreLines(object reader)
            {
                return ((IniReader)reader).HasMoreLines();
            }

            internal static void SkipLine(object reader)
            {
                ((IniReader)reader).SkipLine();
            }

            internal static void SetAcceptCommentAfterKey(object reader, bool acceptCommentAfterKey)
            {
                ((IniReader)reader).SetAcceptCommentAfterKey(acceptCommentAfterKey);
            }

            /// <summary>
            /// Throws InvalidCastException unless delimiters is a char array.
            /// </summary>
            internal static void SetAssignDelimiters(object reader, object delimiters)
            {
                ((IniReader)reader).SetAssignDelimiters((char[])delimiters);
            }

            internal static void SetLineContinuation(object reader, bool lineContinuation)
            {
                ((IniReader)reader).SetLineContinuation(lineContinuation);
            }
        }

        [Serializable]
        internal sealed partial class IniFormatException : SystemException
        {
            /// <summary>
            /// While reader is null, LineNumber and ColumnNumber report 0 and Message falls back to
            /// the base message.
            /// </summary>
            private IniReader reader;
            private string messageText = "";

            public int LineNumber
            {
                get
                {
                    if (reader != null)
                    {
                        return reader.GetLineNumber();
                    }
                    return 0;
                }
            }

            public int ColumnNumber
            {
                get
                {
                    if (reader != null)
                    {
                        return reader.GetColumnNumber();
                    }
                    return 0;
                }
            }

            public override string Message
            {
                get
                {
                    if (reader == null)
                    {
                        return base.Message;
                    }
                    // Builds the message with the invariant culture from a resource format string,
                    // using the base message, line and column as arguments, so the text does not
                    // change with the user's locale.
                    return string.Format(CultureInfo.InvariantCulture, GetResourceString(46240), base.Message, LineNumber, ColumnNumber);
                }
            }

            /// <summary>
            /// The resource text is stored in messageText only. No message is passed to the base
            /// constructor, so base.Message is the framework default.
            /// </summary>
            public IniFormatException()
            {
                messageText = GetResourceString(46306);
            }

            public IniFormatException(string message, Exception innerException)
                : base(message, innerException)
            {
            }

            public IniFormatException(string message)
                : base(message)
            {
                messageText = message;
            }

            /// <summary>
            /// Rebuilds the exception from serialized data through the base constructor only.
            /// </summary>
            private IniFormatException(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// Line and column are written only when a reader is attached. Their values are taken
            /// from the reader at the moment of serialization.
            /// </summary>
            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                base.GetObjectData(info, context);
                if (reader == null)
                {
                    return;
                }
                info.AddValue(GetResourceString(46352), reader.GetLineNumber());
                info.AddValue(GetResourceString(46376), reader.GetColumnNumber());
            }

            /// <summary>
            /// Looks up text by numeric id in ResourceHost.StringTable.
            /// </summary>
            private static string GetResourceString(int id)
            {
                return ResourceHost.StringTable.GetString(id);
            }
        }
    }
}
