using System;
using System.Collections;
using System.IO;
using System.Text;

namespace App.Core
{
    internal sealed partial class BigMath
    {
        // The INI reader: reads one line a call and tells its kind, name, value and comment.
        internal partial class IniReader
        {
            private object reader;
            private int lineNumber = 1;
            private int columnNumber = 1;
            private EntryKind state = EntryKind.Empty;
            private object nameBuilder = new StringBuilder();
            private object valueBuilder = new StringBuilder();
            private object comment = new StringBuilder();
            private object commentDelimiters = new char[] { ';' };
            private object assignDelimiters = new char[] { '=' };
            private bool lineContinuation;
            private bool acceptCommentAfterKey = true;
            private bool ignoreComments;
            private bool disposed;
            private bool hasComment;

            public IniReader(TextReader reader)
            {
                this.reader = reader;
            }

            public string Name
            {
                get { return nameBuilder.ToString(); }
            }

            public string GetEntryValue()
            {
                return valueBuilder.ToString();
            }

            public string GetComment()
            {
                return hasComment ? comment.ToString() : null;
            }

            public bool HasMoreLines()
            {
                return ReadNext();
            }

            public EntryKind GetLineKind()
            {
                return state;
            }

            public void SetIgnoreComments(bool ignoreComments)
            {
                this.ignoreComments = ignoreComments;
            }

            public void SetAcceptCommentAfterKey(bool acceptCommentAfterKey)
            {
                this.acceptCommentAfterKey = acceptCommentAfterKey;
            }

            public void SetAssignDelimiters(char[] delimiters)
            {
                if (delimiters.Length < 1)
                    throw new ArgumentException((string)GetMessage(46404));
                assignDelimiters = delimiters;
            }

            public void SetLineContinuation(bool lineContinuation)
            {
                this.lineContinuation = lineContinuation;
            }

            public int GetLineNumber()
            {
                return lineNumber;
            }

            public int GetColumnNumber()
            {
                return columnNumber;
            }

            private void ReadComment()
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
                if (IsCommentDelimiter(num))
                {
                    ReadChar();
                    if (ignoreComments)
                        SkipLine();
                    else
                        ReadComment();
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
                        ReadSection();
                        return true;
                    case -1:
                        return false;
                    default:
                        ReadKey();
                        return true;
                }
            }

            private void Reset()
            {
                RemoveChars(nameBuilder, 0, GetBuilderLength(nameBuilder));
                RemoveChars(valueBuilder, 0, GetBuilderLength(valueBuilder));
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
                AddListItem(entries, new DictionaryEntry(key, value));
            }

            public void Clear()
            {
                ((Hashtable)hashTable).Clear();
                ((ArrayList)entries).Clear();
            }

            public bool Contains(object key)
            {
                return TableContains(hashTable, key);
            }

            public void Remove(object key)
            {
                int index = IndexOf(key);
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
                return GetOrderedEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetOrderedEnumerator();
            }

            // Enumerates the entries in the order they were added.
            public IDictionaryEnumerator GetOrderedEnumerator()
            {
                return new EntryEnumerator((ArrayList)entries);
            }

            private int IndexOf(object key)
            {
                for (int i = 0; i < ListCount(entries); i++)
                {
                    if (((DictionaryEntry)ListItem(entries, i)).Key.Equals(key))
                        return i;
                }
                return -1;
            }

            internal static int ListCount(object list)
            {
                return ((ArrayList)list).Count;
            }

            internal static object ListItem(object list, int index)
            {
                return ((ArrayList)list)[index];
            }

            internal static void SetListItem(object list, int index, object value)
            {
                ((ArrayList)list)[index] = value;
            }

            internal static int AddListItem(object list, object value)
            {
                return ((ArrayList)list).Add(value);
            }

            internal static object TableItem(object table, object key)
            {
                return ((Hashtable)table)[key];
            }

            internal static void SetTableItem(object table, object key, object value)
            {
                ((Hashtable)table)[key] = value;
            }

            internal static bool TableContains(object table, object key)
            {
                return ((Hashtable)table).Contains(key);
            }

            internal static object GetResourceString(int id)
            {
                return ResourceHost.StringTable.GetString(id);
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
