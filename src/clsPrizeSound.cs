/*
 * Saves, loads and deletes prize sound records in the SQLite prizesound table through
 * App.ConnectionProject. Save reads the sound file from disk into a blob and stores it with the
 * record through a data adapter, inserting or updating depending on NewRecord. Loading is a
 * sequence: GetPrizeSound opens a reader over every row, each Read call copies the next row into
 * the fields and writes any stored blob into the temp directory, and CloseDataReader ends it. The
 * reader lives in the dr field, so Read and CloseDataReader need GetPrizeSound to run first.
 */
using System;
using System.Text;
using System.Data.SQLite;
using System.Data;
using System.IO;
using System.Security.Principal;
using System.Management;

namespace EggLottery
{
    internal class clsPrizeSound
    {
        /// <summary>
        /// Chooses in Save between fetching the existing row to update and appending a new row to
        /// insert.
        /// </summary>
        private bool newRecord;
        private string soundFile;
        /// <summary>
        /// Temp-directory path where Read wrote the row's blob; empty when the row had none.
        /// </summary>
        private string tempSoundFile;

        private int prizeID;
        private int soundType;
        private int soundIndex;
        
        /// <summary>
        /// Reader opened by GetPrizeSound, cast to IDataReader on each use; it stays null until
        /// then, so Read or CloseDataReader called earlier fail.
        /// </summary>
        private object dr;
        
        public bool NewRecord
        {
            get { return newRecord; }
            set { newRecord = value; }
        }

        public string SoundFile
        {
            get { return soundFile; }
            set { soundFile = value; }
        }
        public string TempSoundFile
        {
            get { return tempSoundFile; }
            set { tempSoundFile = value; }
        }

        public int PrizeID
        {
            get { return prizeID; }
            set { prizeID = value; }
        }
        
        public int SoundType
        {
            get { return soundType; }
            set { soundType = value; }
        }
        
        public int SoundIndex
        {
            get { return soundIndex; }
            set { soundIndex = value; }
        }

        /// <summary>
        /// Allocates the whole file length up front and loops because Read may return fewer bytes
        /// than asked; a return of 0 ends the loop, and an empty file gives a zero-length array.
        /// </summary>
        public static byte[] ReadFile(object filePath)
        
        {
            byte[] buffer;
            int readBytes;
            using (FileStream fileStream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int len = (int)fileStream.Length;
                buffer = new byte[len];
                int bytesRead = 0;
                while ((readBytes = fileStream.Read(buffer, bytesRead, len - bytesRead)) > 0)
                    bytesRead += readBytes;
            }
            return buffer;
        }

        private void DoSaveSoundFile(byte[] buffer)
        {
            // Adding a trailing separator makes the prefix test below compare whole directory
            // names, so a temp folder "C:\Temp" does not match "C:\TempX\a.wav".
            string tempDir = Path.GetFullPath(Path.GetTempPath());
            if (!tempDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                tempDir += Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(tempDir + Path.GetFileName(soundFile));
            // Rejects a target outside the temp folder, one equal to the folder itself (empty file
            // name), or one inside a subfolder of it.
            if (!target.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase) ||
                target.Length <= tempDir.Length ||
                target.IndexOf(Path.DirectorySeparatorChar, tempDir.Length) >= 0)
                throw new InvalidDataException("Invalid sound file name.");
            tempSoundFile = target;
            // FileMode.Create overwrites an earlier file of the same name, so rows sharing a file
            // name end with the last one read.
            using (BinaryWriter writer = new BinaryWriter(File.Open(tempSoundFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite)))
                writer.Write(buffer);
        }
        
        public bool Save()
        {
            string comStr;
            if (!newRecord)
                comStr = @"SELECT * FROM prizesound WHERE prizeid = " + prizeID.ToString();
            else 
                comStr = @"SELECT * FROM prizesound";

            SQLiteCommand comMain = new SQLiteCommand(App.ConnectionProject);
            comMain.CommandText = comStr;
            
            SQLiteDataAdapter adpChanges = new SQLiteDataAdapter(comMain);
            byte[] buffer = null;
            // One parameter with a fixed value serves both commands and is not mapped to a column,
            // so the blob written is the buffer read here; it stays null when SoundFile is empty.
            SQLiteParameter param = new SQLiteParameter(@"@c4");
            if (soundFile.Length > 0)
                buffer = ReadFile(soundFile);
            param.Value = buffer;
            adpChanges.InsertCommand = new SQLiteCommand(@"INSERT INTO prizesound (prizeid, soundtype, soundindex, soundfile, soundfl) VALUES " +
                "  (@c0,@c1,@c2,@c3,@c4)", App.ConnectionProject);
            adpChanges.InsertCommand.Parameters.Add(@"@c0",DbType.Int32,4, @"prizeid");
            adpChanges.InsertCommand.Parameters.Add(@"@c1",DbType.Int32,4, @"soundtype");
            adpChanges.InsertCommand.Parameters.Add(@"@c2",DbType.Int32,4, @"soundindex");
            adpChanges.InsertCommand.Parameters.Add(@"@c3", DbType.String, 256, @"soundfile");
            adpChanges.InsertCommand.Parameters.Add(param);            
            adpChanges.UpdateCommand = new SQLiteCommand(@"UPDATE prizesound SET " +
                "prizeid = @c0, soundtype = @c1, soundindex = @c2, soundfile = @c3, soundfl = @c4 WHERE prizeid = @c0",App.ConnectionProject);
            adpChanges.UpdateCommand.Parameters.Add(@"@c0",DbType.Int32,4,@"prizeid");
            adpChanges.UpdateCommand.Parameters.Add(@"@c1",DbType.Int32,4,@"soundtype");
            adpChanges.UpdateCommand.Parameters.Add(@"@c2",DbType.Int32,4,@"soundindex");
            adpChanges.UpdateCommand.Parameters.Add(@"@c3",DbType.String,256,@"soundfile");
            adpChanges.UpdateCommand.Parameters.Add(param);
            DataSet ds = new DataSet(@"Table");
            adpChanges.Fill(ds);
            DataTable tb = ds.Tables[0];
            DataRow row;
            // An existing record needs the query to return at least one row; an empty result makes
            // Rows[0] throw.
            if (!newRecord)
                row = tb.Rows[0];
            else
            {
                row = tb.NewRow();
                tb.Rows.Add(row);
                row[@"prizeid"] = prizeID;
            }               
            row[@"soundtype"] = soundType;
            row[@"soundindex"] = soundIndex;
            // Only the file name is stored; the directory part of the path is dropped.
            row[@"soundfile"] = Path.GetFileName(soundFile);
            // The adapter runs InsertCommand for the added row or UpdateCommand for the modified
            // one.
            adpChanges.Update(ds);
            return true;
        }
        
        /// <summary>
        /// Returns the text after the last backslash: "C:\a\b.wav" gives "b.wav", while a path with
        /// no backslash, or only one at index 0, gives "". The loop body returns on its first pass.
        /// </summary>
        private string DoGetFileName(string strPath)
        {
            int sPos;
            string fName;
            sPos = strPath.LastIndexOf(@"\");
            while (sPos > 0)
            {
                fName = strPath.Substring(sPos + 1);
                return fName;
            }
            return "";
        }
        public void GetPrizeSound()
        {
            string comStr;
            comStr = @"SELECT * FROM prizesound";
            SQLiteCommand cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = comStr;
            dr = cmd.ExecuteReader();
        }
        
        /// <summary>
        /// Each call advances one row and returns true; the loop never repeats, and false means the
        /// reader is exhausted.
        /// </summary>
        public bool Read()
        {
            int fieldOrdinal;
            while (((System.Data.IDataReader)dr).Read())
            {
                fieldOrdinal = ((System.Data.IDataReader)dr).GetOrdinal(@"prizeid");
                prizeID = ((System.Data.IDataReader)dr).GetInt32(fieldOrdinal);
                fieldOrdinal = ((System.Data.IDataReader)dr).GetOrdinal(@"soundtype");
                soundType = ((System.Data.IDataRecord)dr).GetInt32(fieldOrdinal);
                fieldOrdinal = ((System.Data.IDataReader)dr).GetOrdinal(@"soundindex");
                soundIndex = ((System.Data.IDataRecord)dr).GetInt32(fieldOrdinal);
                fieldOrdinal = ((System.Data.IDataReader)dr).GetOrdinal(@"soundfile");
                soundFile = ((System.Data.IDataReader)dr).GetString(fieldOrdinal);
                fieldOrdinal = ((System.Data.IDataReader)dr).GetOrdinal(@"soundfl");
                // Cleared first so a row without a blob does not keep the previous row's temp
                // path.
                tempSoundFile = "";
                if (((System.Data.IDataRecord)dr).GetValue(fieldOrdinal) != System.DBNull.Value)
                {
                    byte[] buffer = (byte[])((System.Data.IDataRecord)dr).GetValue(fieldOrdinal);
                    DoSaveSoundFile(buffer);
                }
                return true;
            }            
            return false;
        }
        
        public void CloseDataReader()
        {
            // Checking IsClosed lets this be called more than once without error.
            if (!((System.Data.IDataReader)dr).IsClosed)
                ((System.Data.IDataReader)dr).Close();
        }
        
        /// <summary>
        /// Removes every row and returns the count of deleted rows.
        /// </summary>
        public int DeleteAll()
        {
            string delCommand = @"DELETE FROM prizesound";
            SQLiteCommand comDel = new SQLiteCommand(App.ConnectionProject);
            comDel.CommandText = delCommand;
            return comDel.ExecuteNonQuery();
        }
        /// <summary>
        /// Both paths start empty so Save's soundFile.Length check works on a new object.
        /// </summary>
        public clsPrizeSound()
        {
            tempSoundFile = "";
            soundFile = "";
        }
    }
}
