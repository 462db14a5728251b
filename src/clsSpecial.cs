/*
 * Loads, saves and clears the settings kept in the SPECIAL table through the project's SQLite
 * connection. Reading takes three calls in order: GetSpecial opens a reader into the shared dr
 * field, each Read copies the next row into the fields, and CloseDataReader ends it. Save writes
 * the fields into either a new row or the first existing row, and DeleteAll empties the table.
 */
using System;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.SQLite;

namespace EggLottery
{
    class clsSpecial
    {
        /// <summary>
        /// Chooses in Save whether a row is added or the first row is edited.
        /// </summary>
        private bool newRecord = false;
        private bool enableSpecial = false;
        private int generateModeAfterQuota = 0;
        /// <summary>
        /// Typed as object but assigned only strings in this class, so the GlobalPrizePriority
        /// getter can cast it back to string.
        /// </summary>
        private object globalPrizePriority = "";

        /// <summary>
        /// Holds the reader opened by GetSpecial; Read and CloseDataReader cast it to DbDataReader,
        /// so GetSpecial must run before them.
        /// </summary>
        private Object dr;

        public bool NewRecord
        {
            get { return newRecord; }
            set { newRecord = value; }
        }

        public bool EnableSpecial
        {
            get { return enableSpecial; }
            set { enableSpecial = value; }
        }

        public int GenerateModeAfterQuota
        {
            get { return generateModeAfterQuota; }
            set { generateModeAfterQuota = value; }
        }

        public string GlobalPrizePriority
        {
            get { return (string)globalPrizePriority; }
            set { globalPrizePriority = value; }
        }

        public bool Save()
        {
            String sql;
            sql = "";

            if (newRecord == false)
            {
                sql = "select * from SPECIAL";
            }
            else
            {
                sql = "select * from SPECIAL";
            }

            SQLiteCommand sqlite = new SQLiteCommand(sql, App.ConnectionProject);
            SQLiteDataAdapter da = new SQLiteDataAdapter(sqlite);
            // Parameters are bound by source column name, so the adapter fills each one from the
            // matching column of the changed row; ID is not part of the insert.
            da.InsertCommand = new SQLiteCommand("INSERT INTO SPECIAL (ENABLE_SPECIAL, GENERATE_MODE_AFTER_QUOTA, GLOBAL_PRIZE_PRIORITY) " +
                "VALUES(@ENABLE_SPECIAL, @GENERATE_MODE_AFTER_QUOTA, @GLOBAL_PRIZE_PRIORITY)", App.ConnectionProject);
            da.InsertCommand.Parameters.Add("@ENABLE_SPECIAL", System.Data.DbType.Int32, 4, "ENABLE_SPECIAL");
            da.InsertCommand.Parameters.Add("@GENERATE_MODE_AFTER_QUOTA", System.Data.DbType.Int32, 4, "GENERATE_MODE_AFTER_QUOTA");
            da.InsertCommand.Parameters.Add("@GLOBAL_PRIZE_PRIORITY", System.Data.DbType.String, 500, "GLOBAL_PRIZE_PRIORITY");

            da.UpdateCommand = new SQLiteCommand("UPDATE SPECIAL " +
                "set ENABLE_SPECIAL = @ENABLE_SPECIAL," +
                "GENERATE_MODE_AFTER_QUOTA = @GENERATE_MODE_AFTER_QUOTA," +
                "GLOBAL_PRIZE_PRIORITY = @GLOBAL_PRIZE_PRIORITY " +
                "WHERE ID = @ID", App.ConnectionProject);

            da.UpdateCommand.Parameters.Add("@ENABLE_SPECIAL", System.Data.DbType.Int32, 4, "ENABLE_SPECIAL");
            da.UpdateCommand.Parameters.Add("@GENERATE_MODE_AFTER_QUOTA", System.Data.DbType.Int32, 4, "GENERATE_MODE_AFTER_QUOTA");
            da.UpdateCommand.Parameters.Add("@GLOBAL_PRIZE_PRIORITY", System.Data.DbType.String, 500, "GLOBAL_PRIZE_PRIORITY");
            da.UpdateCommand.Parameters.Add("@ID", System.Data.DbType.Int32, 4, "ID");

            DataSet ds = new DataSet("DataSet");
            da.Fill(ds);

            DataTable dt = ds.Tables[0];
            DataRow drow;
            // A new row is in the Added state and gets the insert command, while editing Rows[0]
            // marks it Modified and gets the update command. With newRecord false the table must
            // hold at least one row, or Rows[0] throws.
            if (newRecord == true)
            {
                drow = dt.NewRow();
                dt.Rows.Add(drow);
            }
            else
            {
                drow = dt.Rows[0];
            }
            // The flag is stored as an integer; Read turns it back by treating 1 as true and any
            // other value as false.
            drow["ENABLE_SPECIAL"] = enableSpecial ? 1 : 0;
            drow["GENERATE_MODE_AFTER_QUOTA"] = generateModeAfterQuota;
            drow["GLOBAL_PRIZE_PRIORITY"] = globalPrizePriority;

            // Sends only rows whose state changed, so the other filled rows are untouched; the
            // method returns true whenever no exception is thrown.
            da.Update(ds);

            return true;
        }

        public void GetSpecial()
        {
            String sql;
            sql = "select * from SPECIAL";
            SQLiteCommand sqlite = new SQLiteCommand(App.ConnectionProject);
            sqlite.CommandText = sql;
            dr = sqlite.ExecuteReader();
        }

        public bool Read()
        {
            int fld = 0;

            // Once the reader is past the last row this returns false and the fields keep the
            // previous row's values.
            if (!((System.Data.Common.DbDataReader)dr).Read())
            {
                return false;
            }

            fld = ((System.Data.Common.DbDataReader)dr).GetOrdinal("ENABLE_SPECIAL");
            if (((System.Data.Common.DbDataReader)dr).GetInt32(fld) == 1)
            {
                enableSpecial = true;
            }
            else
            {
                enableSpecial = false;
            }

            fld = ((System.Data.Common.DbDataReader)dr).GetOrdinal("GENERATE_MODE_AFTER_QUOTA");
            generateModeAfterQuota = ((System.Data.Common.DbDataReader)dr).GetInt32(fld);

            fld = ((System.Data.Common.DbDataReader)dr).GetOrdinal("GLOBAL_PRIZE_PRIORITY");
            globalPrizePriority = ((System.Data.Common.DbDataReader)dr).GetString(fld);

            return true;
        }

        public void CloseDataReader()
        {
            // Checking IsClosed lets this be called more than once.
            if (!((System.Data.Common.DbDataReader)dr).IsClosed)
                ((System.Data.Common.DbDataReader)dr).Close();
        }

        public int DeleteAll()
        {
            String sql = "Delete From SPECIAL";
            SQLiteCommand cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = sql;
            // Returns the number of rows removed, which is 0 for an already empty table.
            return cmd.ExecuteNonQuery();
        }

    }
}
