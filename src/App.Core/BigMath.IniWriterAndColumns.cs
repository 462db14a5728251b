/*
 * Writes INI-style text (section headers, key/value lines, comment lines, blank lines) to a
 * TextWriter, and keeps a dictionary of column entries that can be read by key or by position.
 * IniWriter tracks a state. While it is Start, comment and blank lines move it to Preamble.
 * WriteSection moves it to Section, the only state in which key lines are accepted, and Close
 * moves it to Closed, after which every write throws. Every line goes through WriteRawLine and
 * WriteBuffered, and the separators, messages and line ending come from the shared string table by
 * numeric id. ColumnCollection holds each pair twice, in hashTable for lookup and in entries for
 * position, and its setters update both stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace App.Core {
    internal sealed partial class BigMath {
        internal partial class IniWriter : System.IDisposable {
            /// <summary>
            /// Sets ';' as the comment delimiter and '=' as the key separator, loads the line
            /// ending from the string table and keeps the given writer. The base stream is captured
            /// only when the writer is a StreamWriter, so Dispose can close that stream after the
            /// writer; for any other TextWriter baseStream stays null and Dispose skips that step.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public IniWriter(System.IO.TextWriter writer)
            {
                delimiter = ';';
                equalsSign = '=';
                lineEnding = GetResourceString(46788);
                buffer = new System.Text.StringBuilder();
                this.writer = writer;
                System.IO.StreamWriter streamWriter = writer as System.IO.StreamWriter;
                if (streamWriter != null)
                {
                    baseStream = GetBaseStream(streamWriter);
                }
            }

            /// <summary>
            /// Closes the writer and sets state to Closed, so ThrowIfClosed then makes each write
            /// method throw InvalidOperationException. It does not set disposed, so a later Dispose
            /// still runs its own close steps.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Close()
            {
                CloseWriter(writer);
                state = WriterState.Closed;
            }

            /// <summary>
            /// Passes straight to the writer with no state check, so it also runs after Close and
            /// the writer decides the outcome.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Flush()
            {
                FlushWriter(writer);
            }

            /// <summary>
            /// Returns the writer's own text: for a StringWriter that is everything written so far,
            /// and for other writers whatever their ToString gives.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return writer.ToString();
            }

            /// <summary>
            /// Allowed in any state except Closed, and switching to Section is what lets WriteKey
            /// pass EnsureWritable. The header is the name placed between two table strings.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteSection(string name)
            {
                ThrowIfClosed();
                state = WriterState.Section;
                WriteRawLine((string)ConcatThree(GetResourceString(46796), name, GetResourceString(26526)));
            }

            /// <summary>
            /// Same header as the one-argument form with FormatComment's text appended; a null
            /// comment appends nothing, so the line matches the shorter overload.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteSection(string name, string comment)
            {
                ThrowIfClosed();
                state = WriterState.Section;
                WriteRawLine((string)ConcatFour(GetResourceString(46796), name, GetResourceString(26526), FormatComment(comment)));
            }

            /// <summary>
            /// EnsureWritable throws unless a section header was written first. The parts array is
            /// passed to string.Concat(object[]), which turns the char equalsSign into text and
            /// treats a null key as empty, giving key, spacer, '=', spacer, processed value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteKey(string key, string value)
            {
                EnsureWritable();
                object[] parts = new object[5];
                parts[0] = key;
                parts[1] = GetResourceString(30800);
                parts[2] = equalsSign;
                parts[3] = GetResourceString(30800);
                parts[4] = QuoteValue(value);
                WriteRawLine((string)ConcatAll(parts));
            }

            /// <summary>
            /// Builds the same line as the two-argument WriteKey and appends FormatComment's output
            /// as a sixth part after the value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteKey(string key, string value, string comment)
            {
                EnsureWritable();
                object[] parts = new object[6];
                parts[0] = key;
                parts[1] = GetResourceString(30800);
                parts[2] = equalsSign;
                parts[3] = GetResourceString(30800);
                parts[4] = QuoteValue(value);
                parts[5] = FormatComment(comment);
                WriteRawLine((string)ConcatAll(parts));
            }

            /// <summary>
            /// A blank line written before any section moves Start to Preamble; in Section the
            /// state is left as it is, so keys can still follow.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteEmptyLine()
            {
                ThrowIfClosed();
                if (state == WriterState.Start)
                {
                    state = WriterState.Preamble;
                }

                WriteRawLine("");
            }

            /// <summary>
            /// Makes the same Start-to-Preamble move as WriteEmptyLine, so leading comments count
            /// as preamble and key writes are still rejected until a section header appears.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteComment(string value)
            {
                ThrowIfClosed();
                if (state == WriterState.Start)
                {
                    state = WriterState.Preamble;
                }

                if (value != null)
                {
                    // ConcatObjects uses the object overload of string.Concat, which converts the
                    // char delimiter with ToString; a null value skips this and writes a blank
                    // line instead of a bare delimiter.
                    WriteRawLine((string)ConcatObjects(delimiter, GetResourceString(30800), value));
                    return;
                }

                WriteRawLine("");
            }

            /// <summary>
            /// Routes through DisposeInstance to the virtual overload with true, so an override in
            /// a subclass takes part.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                DisposeInstance(this, true);
            }

            /// <summary>
            /// The disposed flag turns repeated calls into no-ops. The writer is closed before the
            /// base stream, because closing a StreamWriter flushes its pending text into that
            /// stream. The finalizer is suppressed only on the disposing path.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected virtual void Dispose(bool disposing)
            {
                if (disposed)
                {
                    return;
                }

                CloseWriter(writer);
                if (baseStream != null)
                {
                    CloseStream(baseStream);
                }

                disposed = true;
                if (disposing)
                {
                    SuppressFinalizer(this);
                }
            }

            /// <summary>
            /// When quoteValues is set the value is wrapped in double quotes first, so the
            /// replacement in StripUnsafeChars also sees the added quote marks. With quoting on, a
            /// null value becomes just the two quote marks, because string.Concat treats null as
            /// empty.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private string QuoteValue(string value)
            {
                string result;
                if (quoteValues)
                {
                    result = StripUnsafeChars((string)ConcatObjects('"', value, '"'));
                }
                else
                {
                    result = StripUnsafeChars(value);
                }

                return result;
            }

            /// <summary>
            /// Start and Preamble throw one message and Closed throws the message ThrowIfClosed
            /// uses; only Section returns normally. A state value not listed in the switch falls
            /// through without throwing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void EnsureWritable()
            {
                ThrowIfClosed();
                switch (state)
                {
                    case WriterState.Start:
                    case WriterState.Preamble:
                        throw new System.InvalidOperationException((string)GetResourceString(46802));
                    case WriterState.Closed:
                        throw new System.InvalidOperationException((string)GetResourceString(46864));
                    case WriterState.Section:
                        return;
                }
            }

            /// <summary>
            /// Looks only at state, which only Close sets to Closed; Dispose sets the disposed flag
            /// instead and leaves state unchanged.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void ThrowIfClosed()
            {
                if (state == WriterState.Closed)
                {
                    throw new System.InvalidOperationException((string)GetResourceString(46864));
                }
            }

            /// <summary>
            /// Returning an empty string for null lets callers append the result unconditionally.
            /// Otherwise it yields spacer, delimiter, spacer, text, so with the ';' delimiter the
            /// comment follows the value after a spaced semicolon.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private string FormatComment(string value)
            {
                if (value == null)
                {
                    return "";
                }

                object[] parts = new object[4];
                parts[0] = GetResourceString(30800);
                parts[1] = delimiter;
                parts[2] = GetResourceString(30800);
                parts[3] = value;
                return (string)ConcatAll(parts);
            }

            /// <summary>
            /// Puts the current buffer contents in front of every piece of text. The buffer is not
            /// cleared here, so whatever it holds is repeated before each line, and an empty buffer
            /// adds nothing.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void WriteBuffered(string text)
            {
                WriteToWriter(writer, ConcatTwo(buffer.ToString(), text));
            }

            /// <summary>
            /// The single path for every line, so the line ending is added here and no caller
            /// appends its own.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void WriteRawLine(string text)
            {
                WriteBuffered((string)ConcatTwo(text, lineEnding));
            }

            /// <summary>
            /// Replaces every occurrence of one table string with another using string.Replace. It
            /// is reached only through QuoteValue, so keys, section names and comments are never
            /// changed by it.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private string StripUnsafeChars(string value)
            {
                return (string)ReplaceText(value, GetResourceString(26242), GetResourceString(155449));
            }

            /// <summary>
            /// Looks up a string by integer id in the shared table and returns it as object, so
            /// every caller casts the result.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetResourceString(int id)
            {
                return ResourceHost.StringTable.GetString(id);
            }

            /// <summary>
            /// Casts to StringBuilder, so passing any other object throws InvalidCastException.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static int GetBufferLength(object builder)
            {
                return ((System.Text.StringBuilder)builder).Length;
            }

            /// <summary>
            /// StringBuilder.Remove returns the same builder, so the result can be chained.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object RemoveFromBuffer(object builder, int startIndex, int length)
            {
                return ((System.Text.StringBuilder)builder).Remove(startIndex, length);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object AppendToBuffer(object builder, char value)
            {
                return ((System.Text.StringBuilder)builder).Append(value);
            }

            /// <summary>
            /// Called only after the constructor's StreamWriter check, so the cast always holds
            /// there.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetBaseStream(object writer)
            {
                return ((System.IO.StreamWriter)writer).BaseStream;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CloseWriter(object writer)
            {
                ((System.IO.TextWriter)writer).Close();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void FlushWriter(object writer)
            {
                ((System.IO.TextWriter)writer).Flush();
            }

            /// <summary>
            /// Casts each argument to string, so a char argument would fail the cast; the lines
            /// that include delimiter or equalsSign use ConcatObjects or ConcatAll for that reason.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatThree(object first, object second, object third)
            {
                return string.Concat((string)first, (string)second, (string)third);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatFour(object first, object second, object third, object fourth)
            {
                return string.Concat((string)first, (string)second, (string)third, (string)fourth);
            }

            /// <summary>
            /// The argument must be an object[]. Each element is converted with ToString and null
            /// elements become empty.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatAll(object parts)
            {
                return string.Concat((object[])parts);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatObjects(object first, object second, object third)
            {
                return string.Concat(first, second, third);
            }

            /// <summary>
            /// Casts back to IniWriter and calls the protected virtual overload.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void DisposeInstance(object instance, bool disposing)
            {
                ((IniWriter)instance).Dispose(disposing);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void CloseStream(object stream)
            {
                ((System.IO.Stream)stream).Close();
            }

            /// <summary>
            /// Stops the runtime from running a finalizer for the instance once it has been
            /// disposed explicitly.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SuppressFinalizer(object instance)
            {
                System.GC.SuppressFinalize(instance);
            }

            /// <summary>
            /// Both arguments must be strings; WriteBuffered passes the buffer text and
            /// WriteRawLine passes the line ending.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatTwo(object first, object second)
            {
                return string.Concat((string)first, (string)second);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void WriteToWriter(object writer, object text)
            {
                ((System.IO.TextWriter)writer).Write((string)text);
            }

            /// <summary>
            /// Plain string.Replace, which replaces every occurrence of oldValue and leaves text
            /// unchanged when there is no match.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReplaceText(object text, object oldValue, object newValue)
            {
                return ((string)text).Replace((string)oldValue, (string)newValue);
            }
        }

        internal sealed partial class ColumnCollection : System.Collections.IDictionary, System.Collections.ICollection, System.Collections.IEnumerable
        {
            /// <summary>
            /// Keyed view of the pairs, used by the indexer for lookup and for the contains check.
            /// </summary>
            private object hashTable;

            /// <summary>
            /// Holds the same pairs as hashTable, each as a DictionaryEntry, giving them a position
            /// for ValueAt, SetValueAt, Keys and Values.
            /// </summary>
            private object entries;

            /// <summary>
            /// Counted from the positional list, which SetValueAt also uses for its range check.
            /// </summary>
            public int Count
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return ListCount(entries);
                }
            }

            /// <summary>
            /// False because the indexer setter can add a key that is not yet present.
            /// </summary>
            public bool IsFixedSize
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return false;
                }
            }

            public bool IsReadOnly
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// No locking is done inside; callers that share the collection across threads are
            /// expected to lock on SyncRoot.
            /// </summary>
            public bool IsSynchronized
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return false;
                }
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public object ValueAt(int index)
            {
                return ((System.Collections.DictionaryEntry)ListItem(entries, index)).Value;
            }

            /// <summary>
            /// Accepts 0 through Count - 1: with Count 3, index 2 is replaced and index 3 throws
            /// ArgumentOutOfRangeException. The key at that position is kept, and the new value is
            /// written to both the list and the table, so position and key stay the same.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SetValueAt(int index, object value)
            {
                if (index < 0 || index >= Count)
                {
                    throw new System.ArgumentOutOfRangeException((string)GetResourceString(46908));
                }

                System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)ListItem(entries, index);
                object key = entry.Key;
                SetListItem(entries, index, new System.Collections.DictionaryEntry(key, value));
                SetTableItem(hashTable, key, value);
            }

            /// <summary>
            /// Reads through the hash table, so lookup by key does not scan the list.
            /// </summary>
            public object this[object key]
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return TableItem(hashTable, key);
                }

                // A new key goes through Add. For an existing key the table is updated and the
                // list entry at IndexOf(key) is replaced in place, so the key keeps its position.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    if (!TableContains(hashTable, key))
                    {
                        Add(key, value);
                        return;
                    }

                    SetTableItem(hashTable, key, value);
                    SetListItem(entries, IndexOf(key), new System.Collections.DictionaryEntry(key, value));
                }
            }

            /// <summary>
            /// Builds a new ArrayList in list order on every call, so the result is a snapshot that
            /// later changes do not affect.
            /// </summary>
            public System.Collections.ICollection Keys
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    System.Collections.ArrayList keys = new System.Collections.ArrayList();
                    for (int i = 0; i < ListCount(entries); i++)
                    {
                        AddListItem(keys, ((System.Collections.DictionaryEntry)ListItem(entries, i)).Key);
                    }

                    return keys;
                }
            }

            /// <summary>
            /// Built in the same list order as Keys, so with no change in between, position i of
            /// Values holds the value for position i of Keys.
            /// </summary>
            public System.Collections.ICollection Values
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    System.Collections.ArrayList values = new System.Collections.ArrayList();
                    for (int i = 0; i < ListCount(entries); i++)
                    {
                        AddListItem(values, ((System.Collections.DictionaryEntry)ListItem(entries, i)).Value);
                    }

                    return values;
                }
            }

            /// <summary>
            /// Returns the collection itself as the object to lock on.
            /// </summary>
            public object SyncRoot
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return this;
                }
            }
        }
    }
}
