using System.Collections.Generic;

// The program's one string table. Every numeric id lookup of the code reaches it: an id is the
// byte offset of its entry in the original table. The cipher key material and the licence
// texts were not in the sources: their entries hold placeholders that match no real key.
internal static class ResourceHost
{
    internal static class StringTable
    {
        private static readonly Dictionary<int, string> entries = new Dictionary<int, string>
        {
            { 26242, "\n" },
            { 26526, "]" },
            { 30800, " " },
            { 43970, "000000000000000000000000" },
            { 44022, "0" },
            { 44028, "00000000000000000000000000000000" },
            { 44096, "0000000000000000" },
            { 44132, "11111111111111111111111111111111" },
            { 44200, "1111111111111111" },
            { 44236, "Encryption failed at step" },
            { 44524, "X2" },
            { 45392, "Data length must equal the key size" },
            { 45464, "Missing key" },
            { 45490, "Data is out of range." },
            { 45536, "Missing private key" },
            { 45578, "RSA-PKCS1-KeyEx" },
            { 45612, "http://www.w3.org/2000/09/xmldsig#rsa-md5" },
            { 45860, "No inverse!" },
            { 45886, @"\\.\PhysicalDrive" },
            { 45924, @"\\.\SMARTVSD" },
            { 45952, "" },
            { 46150, "^-{1,2}|^/|=|:" },
            { 46182, "^['\"]?(.*?)['\"]?$" },
            { 46220, "$1" },
            { 46228, "true" },
            { 46240, "{0} - Line: {1}, Position: {2}." },
            { 46306, "An error has occurred" },
            { 46352, "lineNumber" },
            { 46376, "linePosition" },
            { 46404, "Must supply at least one delimiter" },
            { 46476, "Expected assignment operator ({0})" },
            { 46548, "Expected closing quote (\")" },
            { 46604, "Expected section end (])" },
            { 46656, "#comment" },
            { 46676, "IniSection already exists" },
            { 46730, "Negative values are illegal" },
            { 46788, "\r\n" },
            { 46796, "[" },
            { 46802, "The WriteState is not Section" },
            { 46864, "The writer is closed" },
            { 46908, "index" },
            { 46922, "" },
            { 47044, "" },
            { 47148, "" },
            { 47218, "" },
            { 47244, "" },
            { 47428, "" },
            { 48072, "" },
            { 48342, "" },
            { 48686, "" },
            { 49080, "" },
            { 49254, "" },
        };

        internal static string KX0HrYNeb(int id)
        {
            string text;
            return entries.TryGetValue(id, out text) ? text : "";
        }

        internal static string GetString(int id)
        {
            return KX0HrYNeb(id);
        }

        internal static object Lookup(object id)
        {
            return KX0HrYNeb((int)id);
        }
    }
}
