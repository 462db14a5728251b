/*
 * Holds INI-style data in memory: Section keeps named key/value items and unnamed placeholder
 * items in a ColumnCollection, HandlerRegistry keeps sections keyed by their names, and IniWriter
 * holds the settings used when writing them out. The public members of Section and HandlerRegistry
 * pass their work to small static helpers that take plain objects and cast them to
 * ColumnCollection, IniItem, ArrayList or Section. Placeholder items share the same collection as
 * real keys, under names built from a resource string and a per-section counter.
 */
using System;
using System.Collections;
using System.IO;

namespace App.Core
{
	internal sealed partial class BigMath
	{
		internal sealed partial class Section
		{
			/// <summary>
			/// Walks the items by position, so names come out in the collection's index order, and
			/// keeps only items of kind Key, so placeholders from AddUnnamedEntry are skipped. A
			/// section with no keys yields an empty array, not null.
			/// </summary>
			public string[] GetNames()
			{
				ArrayList names = new ArrayList();
				for (int i = 0; i < GetCount(columns); i++)
				{
					IniItem item = (IniItem)GetEntryAt(columns, i);
					if (GetEntryKind(item) == EntryKind.Key)
						AddToList(names, GetEntryName(item));
				}

				string[] result = new string[CountList(names)];
				CopyList(names, result, 0);
				return result;
			}

			public bool ContainsKey(string key)
			{
				// Treats a null from the collection's indexer as a missing key.
				return GetEntry(columns, key) != null;
			}

			/// <summary>
			/// An existing key is updated in place, so its item keeps its position and kind; only a
			/// new key is appended as a Key item.
			/// </summary>
			public void SetEntry(string key, string value, string comment)
			{
				IniItem item;
				if (ContainsKey(key))
				{
					item = (IniItem)GetEntry(columns, key);
					SetEntryValue(item, value);
					SetEntryComment(item, comment);
				}
				else
				{
					item = new IniItem(key, value, EntryKind.Key, comment);
					AddEntry(columns, key, item);
				}
			}

			/// <summary>
			/// Unlike SetEntry, an existing key has its comment replaced by defaultComment, and a
			/// new item is created with a null comment.
			/// </summary>
			public void AssignEntry(string key, string value)
			{
				IniItem item;
				if (ContainsKey(key))
				{
					item = (IniItem)GetEntry(columns, key);
					SetEntryValue(item, value);
					SetEntryComment(item, defaultComment);
				}
				else
				{
					item = new IniItem(key, value, EntryKind.Key, null);
					AddEntry(columns, key, item);
				}
			}

			public void AddUnnamedEntry(string comment)
			{
				// The name is the resource string with the counter appended, so a counter of 3
				// gives that prefix followed by "3". The counter is advanced after the add, so the
				// next call builds a different name.
				string name = (string)ConcatValues(GetResourceString(46656), counter);
				IniItem item = new IniItem(name, null, EntryKind.Empty, comment);
				AddEntry(columns, name, item);
				counter++;
			}

			public void AddEmptyEntry()
			{
				AddUnnamedEntry(null);
			}

			/// <summary>
			/// The presence check makes removing an absent key a no-op.
			/// </summary>
			public void RemoveIfPresent(string key)
			{
				if (ContainsKey(key))
				{
					RemoveKey(columns, key);
				}
			}

			/// <summary>
			/// These helpers take object parameters and cast on every call, so passing an object of
			/// another type throws InvalidCastException.
			/// </summary>
			internal static int GetCount(object collection)
			{
				return ((ColumnCollection)collection).Count;
			}

			internal static object GetEntry(object collection, object key)
			{
				return ((ColumnCollection)collection)[key];
			}

			internal static object GetEntryValue(object entry)
			{
				return ((IniItem)entry).GetValue();
			}

			internal static object GetEntryAt(object collection, int index)
			{
				return ((ColumnCollection)collection).ValueAt(index);
			}

			internal static EntryKind GetEntryKind(object entry)
			{
				return ((IniItem)entry).GetKind();
			}

			internal static object GetEntryName(object entry)
			{
				return ((IniItem)entry).Name;
			}

			internal static int AddToList(object list, object value)
			{
				return ((ArrayList)list).Add(value);
			}

			internal static int CountList(object list)
			{
				return ((ArrayList)list).Count;
			}

			internal static void CopyList(object list, object array, int index)
			{
				((ArrayList)list).CopyTo((Array)array, index);
			}

			internal static void SetEntryValue(object entry, object value)
			{
				((IniItem)entry).SetValue((string)value);
			}

			internal static void SetEntryComment(object entry, object value)
			{
				((IniItem)entry).SetComment((string)value);
			}

			internal static void AddEntry(object collection, object key, object value)
			{
				((ColumnCollection)collection).Add(key, value);
			}

			internal static object GetResourceString(int id)
			{
				return ResourceHost.StringTable.GetString(id);
			}

			internal static object ConcatValues(object first, object second)
			{
				return string.Concat(first, second);
			}

			internal static void RemoveKey(object collection, object key)
			{
				((ColumnCollection)collection).Remove(key);
			}
		}

		internal partial class HandlerRegistry : ICollection, IEnumerable
		{
			private object table;

			/// <summary>
			/// Position lookup goes through ValueAt, while name lookup below goes through the
			/// indexer.
			/// </summary>
			public Section this[int index]
			{
				get { return (Section)GetSectionAt(table, index); }
			}

			public Section this[string name]
			{
				get { return (Section)GetSectionByName(table, name); }
			}

			public int Count
			{
				get { return GetSectionCount(table); }
			}

			public object SyncRoot
			{
				get { return GetSyncRootValue(table); }
			}

			public bool IsSynchronized
			{
				get { return GetIsSynchronizedValue(table); }
			}

			public void Add(Section section)
			{
				// The duplicate check runs before insertion, so a rejected section leaves the
				// table unchanged and the caller gets an ArgumentException whose message comes
				// from the string table.
				if (ContainsName(table, GetSectionName(section)))
					throw new ArgumentException((string)FormatMessage(46676));
				AddSection(table, GetSectionName(section), section);
			}

			/// <summary>
			/// Unlike Section.RemoveIfPresent, no presence check is made before removal.
			/// </summary>
			public void Remove(string name)
			{
				RemoveSection(table, name);
			}

			public void CopyTo(Array array, int index)
			{
				CopyToArray(table, array, index);
			}

			public void CopyTo(Section[] array, int index)
			{
				CopyCollectionTo(table, array, index);
			}

			/// <summary>
			/// Enumeration uses the collection's ordered enumerator rather than position access.
			/// </summary>
			public IEnumerator GetEnumerator()
			{
				return (IEnumerator)GetItemEnumerator(table);
			}

			/// <summary>
			/// The table is created once here and is not reassigned anywhere else in this class.
			/// </summary>
			public HandlerRegistry()
			{
				table = new ColumnCollection();
			}

			internal static object GetSectionAt(object collection, int index)
			{
				return ((ColumnCollection)collection).ValueAt(index);
			}

			internal static object GetSectionByName(object collection, object name)
			{
				return ((ColumnCollection)collection)[name];
			}

			internal static int GetSectionCount(object collection)
			{
				return ((ColumnCollection)collection).Count;
			}

			internal static object GetSyncRootValue(object collection)
			{
				return ((ColumnCollection)collection).SyncRoot;
			}

			internal static bool GetIsSynchronizedValue(object collection)
			{
				return ((ColumnCollection)collection).IsSynchronized;
			}

			internal static bool ContainsName(object collection, object value)
			{
				return ((ColumnCollection)collection).Contains(value);
			}

			internal static object FormatMessage(int id)
			{
				return ResourceHost.StringTable.GetString(id);
			}

			internal static object GetSectionName(object section)
			{
				return ((Section)section).Name;
			}

			internal static void AddSection(object collection, object name, object section)
			{
				((ColumnCollection)collection).Add(name, section);
			}

			internal static void RemoveSection(object collection, object name)
			{
				((ColumnCollection)collection).Remove(name);
			}

			internal static void CopyToArray(object collection, object array, int index)
			{
				((ColumnCollection)collection).CopyTo((Array)array, index);
			}

			internal static void CopyCollectionTo(object collection, object array, int index)
			{
				((ICollection)collection).CopyTo((Array)array, index);
			}

			internal static object GetItemEnumerator(object collection)
			{
				return ((ColumnCollection)collection).GetOrderedEnumerator();
			}
		}

		internal partial class IniWriter : IDisposable
		{
			private int indentLevel;
			private bool quoteValues;
			private WriterState state;
			private char delimiter;
			private char equalsSign;
			private object writer;
			private object lineEnding;
			/// <summary>
			/// Holds the indent prefix; the Indent setter rebuilds it as spaces.
			/// </summary>
			private object buffer;
			private object baseStream;
			private bool disposed;

			public int Indent
			{
				get { return indentLevel; }
				set
				{
					// Negative indents are rejected before any state changes, so the old indent
					// and buffer survive a failed set.
					if (value < 0)
						throw new ArgumentException((string)GetResourceString(46730));
					indentLevel = value;
					// Clearing first means the buffer holds exactly value spaces afterwards:
					// setting 4 after 8 leaves four spaces, and setting 0 empties it.
					RemoveFromBuffer(buffer, 0, GetBufferLength(buffer));
					for (int i = 0; i < value; i++)
						AppendToBuffer(buffer, ' ');
				}
			}

			public bool QuoteValues
			{
				get { return quoteValues; }
				set { quoteValues = value; }
			}

			public WriterState State
			{
				// Read-only here; nothing in this class assigns state.
				get { return state; }
			}

			public char CommentDelimiter
			{
				get { return delimiter; }
				set { delimiter = value; }
			}

			public char AssignDelimiter
			{
				get { return equalsSign; }
				set { equalsSign = value; }
			}

			public Stream BaseStream
			{
				// Casts the stored object on each read, so an unset field yields null.
				get { return (Stream)baseStream; }
			}
		}
	}
}
