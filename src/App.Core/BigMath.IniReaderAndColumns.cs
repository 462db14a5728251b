using System;
using System.Collections;
using System.IO;
using System.Text;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        // The INI reader: reads one line a call and tells its kind, name, value and comment.
        internal partial class CsvReader
        {
            private object reader;
            private int lineNumber = 1;
            private int columnNumber = 1;
            private EntryKind state = EntryKind.Empty;
            private object currentField = new StringBuilder();
            private object lineBuffer = new StringBuilder();
            private object comment = new StringBuilder();
            private object fieldSeparators = new char[] { ';' };
            private object quoteChars = new char[] { '=' };
            private bool allowQuotes;
            private bool trimWhitespace = true;
            private bool MccaH5vmBA;
            private bool disposed;
            private bool hasComment;

            public CsvReader(TextReader reader)
            {
                this.reader = reader;
            }

            public string Name
            {
                get { return currentField.ToString(); }
            }

            public string GetEntryValue()
            {
                return lineBuffer.ToString();
            }

            public string ReadValue()
            {
                return hasComment ? comment.ToString() : null;
            }

            public bool HasMoreLines()
            {
                return ReadNext();
            }

            public EntryKind ReadNextState()
            {
                return state;
            }

            public void SetBuffered(bool ignoreComments)
            {
                MccaH5vmBA = ignoreComments;
            }

            public void SetEnabled(bool acceptCommentAfterKey)
            {
                trimWhitespace = acceptCommentAfterKey;
            }

            public void SetDelimiters(char[] delimiters)
            {
                if (delimiters.Length < 1)
                    throw new ArgumentException((string)GetMessage(46404));
                quoteChars = delimiters;
            }

            public void SetTrimmed(bool lineContinuation)
            {
                allowQuotes = lineContinuation;
            }

            public int GetLineNumber()
            {
                return lineNumber;
            }

            public int GetColumnNumber()
            {
                return columnNumber;
            }

            private void jEEI5es5A9()
            {
                hasComment = true;
                SkipWhitespace();
                int num = PeekChar();
                while (!IsEndOfLine(num))
                {
                    AppendChar(comment, (char)ReadChar());
                    num = PeekChar();
                }
                ReadChar();
                AppendTrimmed((StringBuilder)comment);
            }

            private bool ReadNext()
            {
                if (disposed)
                    return false;
                Reset();
                int num = PeekChar();
                if (IsSeparator(num))
                {
                    ReadChar();
                    if (MccaH5vmBA)
                        SkipLine();
                    else
                        jEEI5es5A9();
                    return true;
                }
                switch (num)
                {
                    case ' ':
                    case '\t':
                    case '\r':
                        SkipWhitespace();
                        return ReadNext();
                    case '\n':
                        ReadChar();
                        return true;
                    case '[':
                        ReadList();
                        return true;
                    case -1:
                        return false;
                    default:
                        ReadField();
                        return true;
                }
            }

            private void Reset()
            {
                RemoveChars(currentField, 0, GetBuilderLength(currentField));
                RemoveChars(lineBuffer, 0, GetBuilderLength(lineBuffer));
                RemoveChars(comment, 0, GetBuilderLength(comment));
                state = EntryKind.Empty;
                hasComment = false;
            }

            public void Close()
            {
                Dispose(true);
            }

            public void Dispose()
            {
                DisposeInstance(this, true);
            }

            protected virtual void Dispose(bool disposing)
            {
                if (disposed)
                    return;
                CloseReader(reader);
                disposed = true;
                if (disposing)
                    SuppressFinalizer(this);
            }
        }

        internal sealed partial class ColumnCollection
        {
            public ColumnCollection()
            {
                hashTable = new Hashtable();
                entries = new ArrayList();
            }

            public void Add(object key, object value)
            {
                ((Hashtable)hashTable).Add(key, value);
                zjfwvvBZEcUMZpTddYY(entries, new DictionaryEntry(key, value));
            }

            public void Clear()
            {
                ((Hashtable)hashTable).Clear();
                ((ArrayList)entries).Clear();
            }

            public bool Contains(object key)
            {
                return DpyqPhBNMYQGuOJ9ULX(hashTable, key);
            }

            public void Remove(object key)
            {
                int index = sS1lROHhOd(key);
                if (index < 0)
                    return;
                ((Hashtable)hashTable).Remove(key);
                ((ArrayList)entries).RemoveAt(index);
            }

            public void CopyTo(Array array, int index)
            {
                ((Hashtable)hashTable).CopyTo(array, index);
            }

            public IDictionaryEnumerator GetEnumerator()
            {
                return BCRlqklUGX();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return BCRlqklUGX();
            }

            // Enumerates the entries in the order they were added.
            public IDictionaryEnumerator BCRlqklUGX()
            {
                return new EntryEnumerator((ArrayList)entries);
            }

            private int sS1lROHhOd(object key)
            {
                for (int i = 0; i < g6poEYBqIkHXbkm0uXw(entries); i++)
                {
                    if (((DictionaryEntry)vHuDVUBDOkludfeFodJ(entries, i)).Key.Equals(key))
                        return i;
                }
                return -1;
            }

            internal static int g6poEYBqIkHXbkm0uXw(object list)
            {
                return ((ArrayList)list).Count;
            }

            internal static object vHuDVUBDOkludfeFodJ(object list, int index)
            {
                return ((ArrayList)list)[index];
            }

            internal static void uCXNO9B2u0KlJ3XhFeN(object list, int index, object value)
            {
                ((ArrayList)list)[index] = value;
            }

            internal static int zjfwvvBZEcUMZpTddYY(object list, object value)
            {
                return ((ArrayList)list).Add(value);
            }

            internal static object ukyFfLBP0Myqo6xIHkZ(object table, object key)
            {
                return ((Hashtable)table)[key];
            }

            internal static void wTBPJBBKhiRBnNRoBd6(object table, object key, object value)
            {
                ((Hashtable)table)[key] = value;
            }

            internal static bool DpyqPhBNMYQGuOJ9ULX(object table, object key)
            {
                return ((Hashtable)table).Contains(key);
            }

            internal static object G7RWQDBLaxGm3muwaqA(int id)
            {
                return ResourceHost.StringTable.KX0HrYNeb(id);
            }

            private sealed class EntryEnumerator : IDictionaryEnumerator
            {
                private ArrayList list;
                private int index = -1;

                public EntryEnumerator(ArrayList list)
                {
                    this.list = list;
                }

                public DictionaryEntry Entry
                {
                    get { return (DictionaryEntry)list[index]; }
                }

                public object Key
                {
                    get { return Entry.Key; }
                }

                public object Value
                {
                    get { return Entry.Value; }
                }

                public object Current
                {
                    get { return Entry; }
                }

                public bool MoveNext()
                {
                    return ++index < list.Count;
                }

                public void Reset()
                {
                    index = -1;
                }
            }
        }
    }
}
