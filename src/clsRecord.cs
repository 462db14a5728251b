/*
 * Moves rows of the SQLite Record table, each holding a time, prize ID and prize name, to and from
 * this object's fields. Each query method runs a command on App.ConnectionProject and keeps the
 * open reader in the shared dr field. The caller then calls Read for full rows, or ReadCount for
 * per-prize totals, until it returns false, and finally calls CloseDataReader. Each successful
 * Read or ReadCount overwrites the fields with the current row. Save writes the current field
 * values back through a data adapter, while Delete and DeleteAll remove rows directly.
 */
using System;
using System.Data;
using System.Data.SQLite;

namespace EggLottery
{
    /// <summary>
    ///   开奖记录表
    /// </summary>
    class clsRecord
    {
        /// <summary>
        /// Defaults to false, so Save takes the update path keyed on recordID unless NewRecord is
        /// set to true before calling it.
        /// </summary>
        private Boolean newRecord;

        /// <summary>
        ///   获取/设置 记录是否为新增加 == true 新增加 == false 已存在
        /// </summary>
        public Boolean NewRecord
        {
            get
            {
                return newRecord;
            }
            set
            {
                newRecord = value;
            }
        }

        /// <summary>
        /// Filled by Read from the recordID column. Save uses it only on the update path and does
        /// not set it after an insert.
        /// </summary>
        private int recordID;

        /// <summary>
        ///   获取/设置 记录编号
        /// </summary>
        public int RecordID
        {
            get
            {
                return recordID;
            }
            set
            {
                recordID = value;
            }
        }

        private DateTime lotteryTime;

        /// <summary>
        ///   获取/设置 开奖日期
        /// </summary>
        public DateTime LotteryTime
        {
            get
            {
                return lotteryTime;
            }
            set
            {
                lotteryTime = value;
            }
        }

        private int prizeID;

        /// <summary>
        ///   获取/设置 奖品编号
        /// </summary>
        public int PrizeID
        {
            get
            {
                return prizeID;
            }
            set
            {
                prizeID = value;
            }
        }

        /// <summary>
        /// Kept as object and cast back in the PrizeName getter. Save passes the object straight
        /// into the data row.
        /// </summary>
        private object prizeName;

        /// <summary>
        ///   获取/设置 奖品名称
        /// </summary>
        public String PrizeName
        {
            get
            {
                return (String)prizeName;
            }
            set
            {
                prizeName = value;
            }
        }

        /// <summary>
        /// Only ReadCount assigns this, from the Total column of a count query, so the property has
        /// no setter.
        /// </summary>
        private int prizeCount;

        /// <summary>
        ///   获取/设置 ReadCount 函数执行结果
        /// </summary>
        public int PrizeCount
        {
            get
            {
                return prizeCount;
            }
        }

        /// <summary>
        /// Holds the reader from the most recent Get* call, and each such call replaces it. It
        /// stays null until the first one, so Read, ReadCount and CloseDataReader throw before any
        /// query has run.
        /// </summary>
        private object dr;

        public SQLiteDataReader DR
        {
            get
            {
                return (SQLiteDataReader)dr;
            }
        }

        /// <summary>
        ///   构造函数
        /// </summary>
        public clsRecord()
        {
            // New objects default to the current local time and an empty prize name, so a record
            // saved without setting these fields gets these values.
            lotteryTime = DateTime.Now;
            prizeName = String.Empty;
        }


        /// <summary>
        ///   统计各奖品中的抽奖中数量
        /// </summary>
        public void GetPrizeCount(DateTime startTime, DateTime endTime)
        {
            string strEndTime;
            string strStartTime;
            String strSQL;
            SQLiteCommand sc;

            // Adding one second widens the inclusive upper bound. For example, an endTime of
            // 18:30:00 becomes 18:30:01, so rows with fractional seconds after 18:30:00 are kept,
            // though a row at exactly 18:30:01 is also included.
            strEndTime = endTime.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss");
            strStartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss");

            // Groups by prizeID only, so SQLite takes prizeName from one row of each group. If a
            // prizeID appears with different names, only one of them is reported. Read this result
            // with ReadCount, because it has no recordID column for Read.
            strSQL = (""
                              + "SELECT prizeID, prizeName, "
                              + "       Count(*) AS Total "
                              + "FROM   Record "
                              + "WHERE  lotteryTime >= @startTime "
                              + "       AND lotteryTime <= @endTime "
                              + "GROUP  BY prizeID");
            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            sc.Parameters.AddWithValue("@startTime", strStartTime);
            sc.Parameters.AddWithValue("@endTime", strEndTime);
            // The reader stays open on the shared connection until CloseDataReader is called.
            dr = sc.ExecuteReader();
        }


        /// <summary>
        ///   统计各奖品中的抽奖全部数量
        /// </summary>
        public void GetAllPrizeCount()
        {
            string strSQL;
            SQLiteCommand sc;

            // Same grouping as GetPrizeCount, but over every row with no time filter.
            strSQL = "SELECT prizeID, prizeName, Count(*) AS Total FROM Record GROUP BY prizeID";
            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            dr = sc.ExecuteReader();
        }

        /// <summary>
        ///   写入记录
        /// </summary>
        /// <returns>true 成功</returns>
        public Boolean Save()
        {
            string strSQLString;

            // An existing record selects just its own row so the adapter can update it. A new one
            // selects the whole table so the DataSet has the columns that NewRow needs.
            if (!newRecord)
            {
                strSQLString = "SELECT * FROM Record WHERE recordID = @recordID";
            }
            else
            {
                strSQLString = "SELECT * FROM Record ";
            }

            SQLiteCommand sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQLString;
            if (!newRecord)
            {
                sc.Parameters.AddWithValue("@recordID", recordID);
            }

            SQLiteDataAdapter sda = new SQLiteDataAdapter(sc);
            // Each parameter is bound by source column name, so the adapter fills it from the
            // matching column of the row being written. Update runs InsertCommand for an added row
            // and UpdateCommand for a modified one, and the insert leaves recordID for the
            // database to assign.
            sda.InsertCommand = new SQLiteCommand("INSERT INTO Record(lotteryTime, prizeID, prizeName) values (@lotteryTime, @prizeID, @prizeName)", App.ConnectionProject);
            sda.InsertCommand.Parameters.Add("@lotteryTime", System.Data.DbType.DateTime, 16, "lotteryTime");
            sda.InsertCommand.Parameters.Add("@prizeID", System.Data.DbType.Int32, 4, "prizeID");
            sda.InsertCommand.Parameters.Add("@prizeName", System.Data.DbType.String, 200, "prizeName");
            // recordID is not in the SET list; its value comes from the loaded row and only picks
            // which row changes.
            sda.UpdateCommand = new SQLiteCommand("UPDATE Record SET lotteryTime = @lotteryTime, prizeID = @prizeID, prizeName= @prizeName WHERE recordID = @recordID", App.ConnectionProject);
            sda.UpdateCommand.Parameters.Add("@lotteryTime", System.Data.DbType.DateTime, 16, "lotteryTime");
            sda.UpdateCommand.Parameters.Add("@prizeID", System.Data.DbType.Int32, 4, "prizeID");
            sda.UpdateCommand.Parameters.Add("@prizeName", System.Data.DbType.String, 200, "prizeName");
            sda.UpdateCommand.Parameters.Add("@recordID", System.Data.DbType.Int32, 4, "recordID");

            DataSet ds = new DataSet("Table");
            sda.Fill(ds);

            DataRow dtWorkContent;

            if (newRecord)
            {
                dtWorkContent = ds.Tables[0].NewRow();
                ds.Tables[0].Rows.Add(dtWorkContent);
            }
            else
            {
                // If no row has this recordID, the table is empty and this index throws, so Save
                // fails with an exception rather than returning false.
                dtWorkContent = ds.Tables[0].Rows[0];
            }

            dtWorkContent["lotteryTime"] = lotteryTime;
            dtWorkContent["prizeID"] = prizeID;
            dtWorkContent["prizeName"] = prizeName;

            sda.Update(ds);

            // Returns true whenever no exception was thrown. Failures surface as exceptions, and
            // an inserted row's new recordID is not read back into this object.
            return true;
        }

        /// <summary>
        ///   取得记录
        /// </summary>
        public void GetRecords(DateTime startTime, DateTime endTime)
        {
            string strEndTime;
            string strStartTime;
            String strSQL;
            SQLiteCommand sc;

            // Same one-second widening of the upper bound as in GetPrizeCount.
            strEndTime = endTime.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss");
            strStartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss");

            // Newest rows come first, so the first Read returns the latest record in the range.
            strSQL = (""
                              + "SELECT * "
                              + "FROM   Record"
                              + "  WHERE  lotteryTime >= @startTime "
                              + "       AND lotteryTime <= @endTime "
                              + " ORDER  BY lotteryTime DESC");
            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            sc.Parameters.AddWithValue("@startTime", strStartTime);
            sc.Parameters.AddWithValue("@endTime", strEndTime);
            dr = sc.ExecuteReader();
        }

        /// <summary>
        ///   取得记录
        /// </summary>
        /// <param name="intRecordID">编号</param>
        public void GetRecord(int intRecordID)
        {
            string strSQL;
            SQLiteCommand sc;

            strSQL = "SELECT * FROM Record"
                     + "  WHERE  recordID = @recordID";
            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            sc.Parameters.AddWithValue("@recordID", intRecordID);
            // An unknown ID yields no rows, so the first Read returns false.
            dr = sc.ExecuteReader();
        }

        /// <summary>
        ///   取得全部记录
        /// </summary>
        public void GetAllRecords()
        {
            string strSQL;
            SQLiteCommand sc;

            strSQL = ("SELECT * "
                              + "FROM   Record"
                              + " ORDER  BY lotteryTime DESC");
            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            // Every row, newest first by lotteryTime.
            dr = sc.ExecuteReader();
        }

        /// <summary>
        ///   取得第一记录
        /// </summary>
        public void GetFirstRecord()
        {
            string strSQL;
            SQLiteCommand sc;

            // LIMIT 1 leaves at most the earliest row by lotteryTime; on an empty table the first
            // Read returns false.
            strSQL = ("SELECT * "
                          + "FROM   Record"
                          + " ORDER  BY lotteryTime ASC LIMIT 1");

            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            dr = sc.ExecuteReader();
        }

        /// <summary>
        ///   取得最后记录
        /// </summary>
        public void GetLastRecord()
        {
            String strSQL;
            SQLiteCommand sc;

            // Mirror of GetFirstRecord that keeps the latest row by lotteryTime instead.
            strSQL = "SELECT * FROM Record ORDER BY lotteryTime DESC LIMIT 1";

            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            dr = sc.ExecuteReader();
        }

        /// <summary>
        ///   取得最大ID的记录
        /// </summary>
        public void GetMaxIDRecord()
        {
            String strSQL;
            SQLiteCommand sc;

            // Orders by recordID rather than time, so this finds the highest-numbered row even
            // when its lotteryTime is not the latest.
            strSQL = "SELECT * FROM Record ORDER BY recordID DESC LIMIT 1";

            sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQL;
            dr = sc.ExecuteReader();
        }


        /// <summary>
        ///   读取记录
        /// </summary>
        /// <returns></returns>
        public Boolean Read()
        {
            int intOrdinal;

            // Advances the shared reader one row and copies that row into the fields. The reader
            // must come from a query that returns recordID, lotteryTime, prizeID and prizeName,
            // such as the SELECT * queries; the count queries lack recordID.
            if (DR.Read())
            {
                intOrdinal = DR.GetOrdinal("recordID");
                recordID = DR.GetInt32(intOrdinal);
                intOrdinal = DR.GetOrdinal("lotteryTime");
                lotteryTime = DR.GetDateTime(intOrdinal);
                intOrdinal = DR.GetOrdinal("prizeID");
                prizeID = DR.GetInt32(intOrdinal);
                intOrdinal = DR.GetOrdinal("prizeName");
                prizeName = DR.GetString(intOrdinal);
                return true;
            }
            else
            {
                // False means the reader is exhausted, and the fields keep the values from the
                // last row read.
                return false;
            }
        }

        /// <summary>
        ///   读取统计数
        /// </summary>
        /// <returns></returns>
        public Boolean ReadCount()
        {
            int intOrdinal;

            // Used after GetPrizeCount or GetAllPrizeCount, copying one prize's ID, name and row
            // count on each call.
            if (DR.Read())
            {
                intOrdinal = DR.GetOrdinal("prizeID");
                prizeID = DR.GetInt32(intOrdinal);
                intOrdinal = DR.GetOrdinal("prizeName");
                prizeName = DR.GetString(intOrdinal);
                intOrdinal = DR.GetOrdinal("Total");
                // Total is COUNT(*), so it is at least 1 for any group returned.
                prizeCount = DR.GetInt32(intOrdinal);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///   关闭DataReader
        /// </summary>
        public void CloseDataReader()
        {
            // The IsClosed check lets this run on a reader that is already closed without error.
            if (!DR.IsClosed)
            {
                DR.Close();
            }
        }

        /// <summary>
        ///   删除记录
        /// </summary>
        public int Delete(int intRecordID)
        {
            string strSQLString;
            int intRtn;

            strSQLString = "DELETE FROM Record WHERE recordID = @recordID";

            SQLiteCommand sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQLString;
            sc.Parameters.AddWithValue("@recordID", intRecordID);

            // Returns the number of rows removed, which is 0 when no row has this ID.
            intRtn = sc.ExecuteNonQuery();

            return intRtn;
        }

        /// <summary>
        ///   删除全部记录
        /// </summary>
        public int DeleteAll()
        {
            string strSQLString;
            int intRtn;

            // With no WHERE clause, every row in Record is removed and the number removed is
            // returned.
            strSQLString = "DELETE FROM Record ";

            SQLiteCommand sc = new SQLiteCommand(App.ConnectionProject);
            sc.CommandText = strSQLString;

            intRtn = sc.ExecuteNonQuery();

            return intRtn;
        }
    }
}
