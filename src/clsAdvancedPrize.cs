/*
 * Maps rows of tblAdvOfficerPrize to a plain object and back over the shared App.ConnectionProject
 * SQLite connection. Save writes the fields through a DataSet and adapter, inserting when
 * NewRecord is set and otherwise updating the row whose AdvPrizeID matches. GetAdvPrizes or
 * GetAdvPrize opens a reader kept in a field. Each Read call then copies the next row into the
 * fields until it returns false, after which CloseDataReader releases the reader.
 */
using System;
using System.Data.SQLite;
using System.Data;

namespace EggLottery
{
    class clsAdvancedPrize
    {
        private bool newRecord;
        private int advprizeID;
        private int prizeID;
        private object prizeName;
        private DateTime presentTime;
        private int status;
        private System.Data.SQLite.SQLiteDataReader dr;

        public bool NewRecord
        {
            get { return newRecord; }
            set { newRecord = value; }
        }

        public int AdvPrizeID
        {
            get { return advprizeID; }
            set { advprizeID = value; }
        }

        public int PrizeID
        {
            get { return prizeID; }
            set { prizeID = value; }
        }

        /// <summary>
        /// Held only in memory: neither Save nor Read writes or loads a prize name.
        /// </summary>
        public string PrizeName
        {
            get { return (string)prizeName; }
            set { prizeName = value; }
        }

        public DateTime PresentTime
        {
            get { return presentTime; }
            set { presentTime = value; }
        }

        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        public bool Save()
        {
            string strsql;
            if (newRecord == true)
            {
                // Selecting the whole table gives the filled DataTable its columns, so a new row
                // can be built with the right schema.
                strsql = "Select * From tblAdvOfficerPrize";
            }
            else
            {
                // Selecting only the matching row makes Rows[0] below that row. If no row has this
                // AdvPrizeID, Rows[0] throws.
                strsql = "Select * From tblAdvOfficerPrize " + "Where AdvPrizeID =" + advprizeID.ToString();
            }
            SQLiteCommand objCmd = new SQLiteCommand(App.ConnectionProject);
            objCmd.CommandText = strsql;
            SQLiteDataAdapter da = new SQLiteDataAdapter(objCmd);

            // Each parameter names its source column, so da.Update fills it from the changed row's
            // value in that column.
            da.InsertCommand = new SQLiteCommand("Insert Into tblAdvOfficerPrize(AdvPrizeID, PrizeID, PresentTime, Status)" + "Values(@AdvPrizeID,@PrizeID,@PresentTime,@Status)", App.ConnectionProject);
            //Add parameters
            da.InsertCommand.Parameters.Add("AdvPrizeID", DbType.Int32, 4, "AdvPrizeID");
            da.InsertCommand.Parameters.Add("PrizeID", DbType.Int32, 4, "PrizeID");
            da.InsertCommand.Parameters.Add("PresentTime", DbType.DateTime, 16, "PresentTime");
            da.InsertCommand.Parameters.Add("Status", DbType.Int32, 4, "Status");

            //Update Command Definition and Parameters
            da.UpdateCommand = new SQLiteCommand("Update tblAdvOfficerPrize Set " + "PrizeID=@PrizeID," + "PresentTime=@PresentTime, " + "Status=@Status" + " Where AdvPrizeID =@AdvPrizeID", App.ConnectionProject);
            da.UpdateCommand.Parameters.Add("PrizeID", DbType.Int32, 4, "PrizeID");
            da.UpdateCommand.Parameters.Add("PresentTime", DbType.DateTime, 16, "PresentTime");
            da.UpdateCommand.Parameters.Add("Status", DbType.Int32, 4, "Status");
            da.UpdateCommand.Parameters.Add("AdvPrizeID", DbType.Int32, 4, "AdvPrizeID");

            //赋予DataSet
            DataSet myDataSet = new DataSet("tblAdvOfficerPrize");
            da.Fill(myDataSet);

            DataTable myTable = myDataSet.Tables[0];
            DataRow newRow;
            if (newRecord == true)
            {
                newRow = myTable.NewRow();
                // Adding the row marks it Added, so da.Update sends the InsertCommand. An existing
                // row becomes Modified once its fields are assigned, so it goes through the
                // UpdateCommand.
                myTable.Rows.Add(newRow);
            }
            else
            {
                newRow = myTable.Rows[0];
            }

            newRow["AdvPrizeID"] = advprizeID;
            newRow["PrizeID"] = prizeID;
            newRow["PresentTime"] = presentTime;
            newRow["Status"] = status;
            da.Update(myDataSet);

            // Reached only if no step threw, so the result is true whenever it returns.
            return true;
        }

        public void GetAdvPrizes()
        {
            string strsql = "Select * From tblAdvOfficerPrize";
            SQLiteCommand myCmd = new SQLiteCommand(App.ConnectionProject);
            myCmd.CommandText = strsql;
            // The reader stays open in dr. Call Read until it returns false, then CloseDataReader.
            // A later Get call replaces dr without closing the earlier reader.
            dr = myCmd.ExecuteReader();
        }

        public void GetAdvPrize(int intadvPrizeID)
        {
            string strsql = "Select * From tblAdvOfficerPrize " + "Where AdvPrizeID =" + intadvPrizeID;
            SQLiteCommand myCmd = new SQLiteCommand(App.ConnectionProject);
            myCmd.CommandText = strsql;
            dr = myCmd.ExecuteReader();
        }

        public void ResetStatus()
        {
            string strsql = "Update tblAdvOfficerPrize Set Status=0";
            SQLiteCommand myCmd = new SQLiteCommand(App.ConnectionProject);
            myCmd.CommandText = strsql;
            // The update runs when the reader is created, and dr then holds that reader, so
            // CloseDataReader closes it.
            dr = myCmd.ExecuteReader();
        }

        public bool Read()
        {
            int intIndex = 0;
            // At the end of the rows the fields keep the values of the last row read.
            if (dr.Read() == false)
            {
                return false;
            }

            intIndex = dr.GetOrdinal("AdvPrizeID");
            advprizeID = dr.GetInt32(intIndex);

            intIndex = dr.GetOrdinal("PrizeID");
            prizeID = dr.GetInt32(intIndex);

            intIndex = dr.GetOrdinal("PresentTime");
            presentTime = dr.GetDateTime(intIndex);

            intIndex = dr.GetOrdinal("Status");
            status = dr.GetInt32(intIndex);

            return true;
        }

        public void CloseDataReader()
        {
            // dr is still null if no Get or ResetStatus call came first, and this check then
            // throws.
            if (dr.IsClosed == false)
            {
                dr.Close();
            }
        }

        public int DeleteAll()
        {
            string strsql = "Delete From tblAdvOfficerPrize";
            SQLiteCommand myCmd = new SQLiteCommand(App.ConnectionProject);
            myCmd.CommandText = strsql;
            // Returns the number of rows deleted, 0 for an already empty table.
            return myCmd.ExecuteNonQuery();
        }

        public clsAdvancedPrize()
        {
            prizeName = "";
            // New objects default to the current time. The IDs and Status start at 0.
            presentTime = DateTime.Now;
        }
    }
}
