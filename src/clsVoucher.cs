/*
 * Maps rows of tblDefineVoucher to fields and moves them between memory and the SQLite connection
 * in App.ConnectionProject. Save writes the current field values through a data adapter. It
 * inserts when NewRecord is true and otherwise updates the row matching VoucherID. GetVouchers,
 * GetVoucher and GetMaxVoucherID open a reader into the shared dr field. Callers run a Get method,
 * call Read until it returns false, then call CloseDataReader. Delete clears a voucher's rows from
 * two other tables before removing the voucher row.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data;

namespace EggLottery
{
    class clsVoucher
    {
        private bool newRecord;
        private int voucherID;
        /// <summary>
        /// Held as Object and cast to string in the getter; starting as an empty string means
        /// VoucherName returns "" before any set or Read.
        /// </summary>
        private Object voucherName = "";
        private double voucherWidth;
        private double voucherHeight;

        /// <summary>
        /// The SQLiteDataReader opened by GetVouchers, GetVoucher or GetMaxVoucherID, shared by
        /// Read and CloseDataReader, which need one of those to have run first.
        /// </summary>
        private Object dr;

        public bool NewRecord 
        { 
            get{return newRecord;} 
            set{newRecord = value;} 
        }

        public int VoucherID 
        { 
            get{return voucherID;} 
            set{voucherID = value;} 
        }
        public string VoucherName
        {
            get { return (string)voucherName; }
            set { voucherName = value; }
        }

        public double VoucherWidth
        {
            get { return voucherWidth; }
            set { voucherWidth = value; }
        }

        public double VoucherHeight
        {
            get { return voucherHeight; }
            set { voucherHeight = value; }
        }

        public bool Save()
        {
            string sqlCommandText;

            if (newRecord)
            {
                // The condition matches no rows, but Fill still builds the table's columns from
                // the schema, so NewRow below gets the right fields.
                sqlCommandText = "select * from tblDefineVoucher where 1 = 0";
            }
            else
            {
                // If no row has this ID, the filled table is empty and Rows[0] below throws.
                sqlCommandText = "select * from tblDefineVoucher where voucherID = " + voucherID.ToString();
            }

            SQLiteCommand cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = sqlCommandText;

            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            // Each parameter's last argument names a source column, so Update takes the values
            // from the DataRow rather than from the fields directly.
            da.InsertCommand = new SQLiteCommand("insert into tblDefineVoucher (voucherID, voucherName, voucherWidth, voucherHeight) values (@voucherID,@voucherName,@voucherWidth,@voucherHeight)", App.ConnectionProject);
            da.InsertCommand.Parameters.Add("@voucherID", DbType.Int32, 4, "voucherID");
            da.InsertCommand.Parameters.Add("@voucherName", DbType.String, 200, "voucherName");
            da.InsertCommand.Parameters.Add("@voucherWidth", DbType.Double, 8, "voucherWidth");
            da.InsertCommand.Parameters.Add("@voucherHeight", DbType.Double, 8, "voucherHeight");


            // voucherID is set to its own value and also used to find the row, so the key never
            // changes here.
            da.UpdateCommand = new SQLiteCommand("UPDATE tblDefineVoucher SET voucherID = @voucherID, voucherName = @voucherName, " +
                "voucherWidth = @voucherWidth, voucherHeight = @voucherHeight "+ 
            "WHERE (voucherID = @voucherID)", App.ConnectionProject);
            da.UpdateCommand.Parameters.Add("@voucherID", DbType.Int32, 4, "voucherID");
            da.UpdateCommand.Parameters.Add("@voucherName", DbType.String, 200, "voucherName");
            da.UpdateCommand.Parameters.Add("@voucherWidth", DbType.Double, 8, "voucherWidth");
            da.UpdateCommand.Parameters.Add("@voucherHeight", DbType.Double, 8, "voucherHeight");

            System.Data.DataSet ds = new System.Data.DataSet("ds");
            da.Fill(ds);
            DataTable table = ds.Tables[0];

            DataRow dr;
            if (newRecord)
            {
                dr = table.NewRow();
                // A row added this way has state Added, so Update runs InsertCommand; an existing
                // row edited below becomes Modified and runs UpdateCommand.
                table.Rows.Add(dr);
                dr["voucherID"] = voucherID;
            }
            else
            {
                dr = table.Rows[0];
            }
            dr["voucherName"] = voucherName;
            dr["voucherWidth"] = voucherWidth;
            dr["voucherHeight"] = voucherHeight;

            // Save returns true whenever Update does not throw; it does not check how many rows
            // changed.
            da.Update(ds);
            return true;
        }

        public void GetVouchers()
        {
            string cmdText;

            cmdText = "select * from tblDefineVoucher";

            SQLiteCommand cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = cmdText;

            dr = cmd.ExecuteReader();
        }

        public void GetVoucher(int intVoucherID)
        {
            string cmdText;

            cmdText = "select * from tblDefineVoucher where voucherID = " + intVoucherID.ToString();

            SQLiteCommand cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = cmdText;

            dr = cmd.ExecuteReader();
        }

        public bool Read()
        {
            int index=0;

            // At the end of the results it returns false and leaves the fields holding the last
            // row read.
            if (!((SQLiteDataReader)dr).Read())
            {
                return false;
            }

            index = ((SQLiteDataReader)dr).GetOrdinal("voucherID");
            voucherID = ((SQLiteDataReader)dr).GetInt32(index);

            index = ((SQLiteDataReader)dr).GetOrdinal("voucherName");
            voucherName = ((SQLiteDataReader)dr).GetString(index);

            index = ((SQLiteDataReader)dr).GetOrdinal("voucherWidth");
            voucherWidth = ((SQLiteDataReader)dr).GetDouble(index);

            index = ((SQLiteDataReader)dr).GetOrdinal("voucherHeight");
            voucherHeight = ((SQLiteDataReader)dr).GetDouble(index);

            return true;
        }

        public void CloseDataReader()
        {
            // Checking IsClosed lets this be called more than once without error.
            if(!((SQLiteDataReader)dr).IsClosed)
            {
                ((SQLiteDataReader)dr).Close();
            }
        }

        public int Delete(int intVoucherID)
        {
            string sqlCommandText;
            SQLiteCommand cmd;

            // Rows in Voucher_Texts and VoucherPicture go first; the returned count covers only
            // tblDefineVoucher.
            sqlCommandText = "delete from Voucher_Texts where VoucherID = " + intVoucherID.ToString();

            cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = sqlCommandText;
            cmd.ExecuteNonQuery();

            sqlCommandText = "delete from VoucherPicture where VoucherID = " + intVoucherID.ToString();

            cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = sqlCommandText;
            cmd.ExecuteNonQuery();

            SQLiteCommand comm = new SQLiteCommand(App.ConnectionProject);
            comm.CommandText = "delete from tblDefineVoucher where voucherID = " + intVoucherID.ToString();
            return comm.ExecuteNonQuery();
        }

        /// <summary>
        /// Unlike Delete, this touches only tblDefineVoucher and returns the number of rows
        /// removed.
        /// </summary>
        public int DeleteAll()
        {
            SQLiteCommand comm = new SQLiteCommand(App.ConnectionProject);
            comm.CommandText = "delete from tblDefineVoucher";
            return comm.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the highest voucherID, e.g. 7 for IDs 1, 3 and 7, or 0 when the table is empty
        /// and MAX yields NULL. It reuses and closes dr, so any reader a Get method opened is
        /// replaced.
        /// </summary>
        public int GetMaxVoucherID()
        {
            int id;
            int intIndex;
            string sqlText;
            SQLiteCommand cmd;

            id = 0;
            intIndex = 0;

            sqlText = "SELECT MAX(voucherID) AS voucherID FROM tblDefineVoucher";

            cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = sqlText;

            dr = cmd.ExecuteReader();

            if (((SQLiteDataReader)dr).Read())
            {
                intIndex = ((SQLiteDataReader)dr).GetOrdinal("voucherID");

                if (!((SQLiteDataReader)dr).IsDBNull(intIndex))
                {
                    id = ((SQLiteDataReader)dr).GetInt32(intIndex);
                }
            }

            ((SQLiteDataReader)dr).Close();

            return id;
        }
    }
}
