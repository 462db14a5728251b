/*
 * Saves this export state to fileName, either as the bytes from CompressToBytes or through the
 * object returned by BuildReport. Before writing, it trims BufferText and rewrites each non-empty
 * path-like property relative to fileName. A finally block then puts the saved values back, so
 * only the trim outlasts the call, even when writing throws.
 */
using System.IO;


namespace App.Core
{
    internal sealed partial class BigMath
    {
        internal sealed partial class ExportState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void WriteFile(string fileName, bool binary)
            {
                // Snapshots are taken before any rewriting so the finally block can undo it.
                string savedLastValue = (string)LastValue;
                string savedLabel = (string)Label;
                string savedSecondaryText = (string)SecondaryText;
                string savedPrefix = (string)Prefix;
                string savedFirstValue = (string)FirstValue;
                // The trim happens before the snapshot, so the restored BufferText is the trimmed
                // text and the trim persists.
                BufferText = TrimText(BufferText);
                string savedBufferText = (string)BufferText;

                // Empty values are skipped, so GetRelativePath only ever sees non-empty strings.
                if (((string)LastValue).Length > 0)
                {
                    LastValue = GetRelativePath(fileName, (string)LastValue);
                }

                if (((string)Label).Length > 0)
                {
                    Label = GetRelativePath(fileName, (string)Label);
                }

                if (((string)SecondaryText).Length > 0)
                {
                    SecondaryText = GetRelativePath(fileName, (string)SecondaryText);
                }

                if (((string)Prefix).Length > 0)
                {
                    Prefix = GetRelativePath(fileName, (string)Prefix);
                }

                if (((string)BufferText).Length > 0)
                {
                    BufferText = GetRelativePath(fileName, (string)BufferText);
                }

                if (((string)FirstValue).Length > 0)
                {
                    FirstValue = GetRelativePath(fileName, (string)FirstValue);
                }

                try
                {
                    if (binary)
                    {
                        byte[] data = CompressToBytes();
                        // FileMode.Create replaces any existing file, so a shorter payload leaves
                        // no old bytes behind.
                        using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
                        {
                            stream.Write(data, 0, data.Length);
                            stream.Close();
                        }
                    }
                    else
                    {
                        BuildReport(false, false).Save(fileName);
                    }
                }
                finally
                {
                    // Runs whether the write succeeds or throws, restoring absolute values for
                    // callers.
                    LastValue = savedLastValue;
                    Label = savedLabel;
                    FirstValue = savedFirstValue;
                    BufferText = savedBufferText;
                    SecondaryText = savedSecondaryText;
                    Prefix = savedPrefix;
                }
            }
        }
    }
}
