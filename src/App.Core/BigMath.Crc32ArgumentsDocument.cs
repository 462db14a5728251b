using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.IO;

namespace App.Core {
    internal sealed partial class BigMath {
        internal sealed partial class Crc32Table {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void ResetState() {
                global::Startup.InitHelper.EmptyHook();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsAlwaysTrue() {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsAlwaysFalse() {
                return false;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object IntToBytes(int value) {
                return System.BitConverter.GetBytes(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static uint BytesToUInt32(object bytes, int offset) {
                return System.BitConverter.ToUInt32((byte[]) bytes, offset);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void SetPolynomial(uint value) {
                BuildTable(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetResourceString(int id) {
                return global::ResourceHost.StringTable.GetString(id);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object UIntToBytes(uint value) {
                return System.BitConverter.GetBytes(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetAsciiEncoding() {
                return System.Text.Encoding.ASCII;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object EncodeWith(object text, object encoding) {
                return EncodeBytes(text, encoding);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object first, object second) {
                return string.Concat((string) first, (string) second);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetEncodedBytes(object encoding, object text) {
                return ((System.Text.Encoding) encoding).GetBytes((string) text);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ApplyTransform(object bytes) {
                return ComputeHash(bytes);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static string ToHexString(object text) {
                string result = "";
                byte[] hash = (byte[]) EncodeWith(text, GetAsciiEncoding());
                for(int i = 0; i < hash.Length; i++) {
                    result = (string) ConcatStrings(result, hash[i].ToString((string) GetResourceString(44524)));
                }
                return result;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static byte[] EncodeBytes(object text, object encoding) {
                byte[] bytes = (byte[]) GetEncodedBytes(encoding, text);
                return (byte[]) ApplyTransform(bytes);
            }
        }
        internal sealed partial class KeyValueParser {
            private object entries;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void Initialize() {
                global::Startup.InitHelper.EmptyHook();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetResourceString(int id) {
                return global::ResourceHost.StringTable.GetString(id);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object SplitWithRegex(object regex, object input, int count) {
                return ((System.Text.RegularExpressions.Regex) regex) .Split((string) input , count);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool ContainsKey(object table, object key) {
                return ((System.Collections.Hashtable) table) .Contains(key);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReplacePattern(object regex, object input, object replacement) {
                return ((System.Text.RegularExpressions.Regex) regex) .Replace((string) input , (string) replacement);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void AddEntry(object table, object key, object value) {
                ((System.Collections.Hashtable) table) .Add(key , value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsAlwaysTrue() {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool IsAlwaysFalse() {
                return false;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetEntry(object table, object key) {
                return ((System.Collections.Hashtable) table) [key];
            }
            public string this[string key] {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return (string) GetEntry(entries , key);
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public KeyValueParser(string[] lines) {
                Initialize();
                InitializeInstance(this);
                entries = new System.Collections.Hashtable();
                System.Text.RegularExpressions.Regex splitter = new System.Text.RegularExpressions.Regex((string) GetResourceString(46150), System.Text.RegularExpressions.RegexOptions.Compiled);
                System.Text.RegularExpressions.Regex cleaner = new System.Text.RegularExpressions.Regex((string) GetResourceString(46182), System.Text.RegularExpressions.RegexOptions.Compiled);
                string pendingKey = null;
                for(int i = 0; i < lines.Length; i++) {
                    string line = lines[i];
                    string[] parts = (string[]) SplitWithRegex(splitter , line , 3);
                    switch(parts.Length) {
                    case 1:
                        if(pendingKey != null) {
                            if(!ContainsKey(entries , pendingKey)) {
                                parts[0] = (string) ReplacePattern(cleaner , parts[0] , GetResourceString(46220));
                                AddEntry(entries , pendingKey , parts[0]);
                            }
                            pendingKey = null;
                        }
                        break;
                    case 2:
                        if(pendingKey != null && !ContainsKey(entries , pendingKey)) {
                            AddEntry(entries , pendingKey , GetResourceString(46228));
                        }
                        pendingKey = parts[1];
                        break;
                    case 3:
                        if(pendingKey != null && !ContainsKey(entries , pendingKey)) {
                            AddEntry(entries , pendingKey , GetResourceString(46228));
                        }
                        pendingKey = parts[1];
                        if(!ContainsKey(entries , pendingKey)) {
                            parts[2] = (string) ReplacePattern(cleaner , parts[2] , GetResourceString(46220));
                            AddEntry(entries , pendingKey , parts[2]);
                        }
                        pendingKey = null;
                        break;
                    }
                }
                if(pendingKey != null && !ContainsKey(entries , pendingKey)) {
                    AddEntry(entries , pendingKey , GetResourceString(46228));
                }
            }
        }
        internal sealed partial class ReportDocument {
            private object sectionList;
            private object itemList;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReportDocument(System.IO.TextReader reader) : this(reader , default(ParseMode)) {
                EnsureTrace();
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReportDocument(System.IO.TextReader reader , ParseMode mode) {
                EnsureTrace();
                sectionList = new HandlerRegistry();
                itemList = new System.Collections.ArrayList();
                InitializeInstance(this);
                ReadEntries(OpenReader(reader , mode));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReportDocument(IniReader reader) {
                EnsureTrace();
                sectionList = new HandlerRegistry();
                itemList = new System.Collections.ArrayList();
                InitializeInstance(this);
                ReadEntries(reader);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReportDocument() {
                EnsureTrace();
                sectionList = new HandlerRegistry();
                itemList = new System.Collections.ArrayList();
                InitializeInstance(this);
            }
            public HandlerRegistry Settings {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return (HandlerRegistry) sectionList;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Write(System.IO.TextWriter output) {
                IniWriter writer = new IniWriter(output);
                System.Collections.IEnumerator enumerator = (System.Collections.IEnumerator) EnumerateList(itemList);
                try {
                    while(AdvanceEnumerator(enumerator)) {
                        string line = (string) CurrentItem(enumerator);
                        WriteCommentLine(writer , line);
                    }
                } finally {
                    System.IDisposable disposable = enumerator as System.IDisposable;
                    if(disposable != null) {
                        DisposeObject(disposable);
                    }
                }
                for(int i = 0; i < GetListCount(sectionList); i++) {
                    Section section = (Section) GetSectionAt(sectionList , i);
                    WriteSectionLine(writer , GetSectionName(section) , GetSectionComment(section));
                    for(int j = 0; j < GetSectionCount(section); j++) {
                        IniItem value = (IniItem) GetSectionItem(section , j);
                        switch(GetElementState(value)) {
                        case EntryKind.KeyValue:
                            WriteKeyLine(writer , GetElementName(value) , GetElementValue(value) , GetElementComment(value));
                            break;
                        case EntryKind.Comment:
                            WriteCommentLine(writer , GetElementComment(value));
                            break;
                        }
                    }
                }
                FinishRecord(writer);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void SaveToFile(string path) {
                System.IO.StreamWriter writer = new System.IO.StreamWriter(path);
                try {
                    Write(writer);
                } finally {
                    CloseWriter(writer);
                }
            }
        }
    }
}
