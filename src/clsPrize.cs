/*
 * Holds one row of the Prizes table in memory and moves it to and from the SQLite connection
 * App.ConnectionProject. Save writes the fields through a data adapter, inserting when NewRecord
 * is set and otherwise updating the row whose PrizeID matches; the picture travels as PNG bytes.
 * Reading is a sequence over the shared reader field: GetPrizes opens a reader over all prizes
 * ordered by PrizeID, each Read copies the next row into the fields, and CloseDataReader ends it.
 * DeleteAll empties the table.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Windows.Media.Imaging;
using System.IO;

namespace EggLottery
{
    class clsPrize
    {

        /// <summary>
        /// Chooses the path in Save: true inserts a row with the current PrizeID, false updates the
        /// existing row with that PrizeID.
        /// </summary>
        private bool newRecord;


        private int prizeID;


        private object prizeName;


        private double prizeRatio;


        private DateTime presentTime;


        private bool quota;


        private int voucherID;


        private object picture;


        /// <summary>
        /// Reader opened by GetPrizes and shared by Read and CloseDataReader, so both need
        /// GetPrizes to have run first or dr is null.
        /// </summary>
        private SQLiteDataReader dr;
		

        public bool NewRecord
        {


            get { return newRecord; }


            set { newRecord = value; }


        }


        public int PrizeID
        {


            get { return prizeID; }


            set { prizeID = value; }


        }


        public string PrizeName
        {


            get { return (string)prizeName; }


            set { prizeName = value; }


        }


        public double PrizeRatio
        {


            get { return prizeRatio; }


            set { prizeRatio = value; }


        }


        public DateTime PresentTime
        {


            get { return presentTime; }


            set { presentTime = value; }


        }


        public bool Quota
        {


            get { return quota; }


            set { quota = value; }


        }


        public int VoucherID
        {


            get { return voucherID; }


            set { voucherID = value; }


        }


        public BitmapImage Picture
        {


            get { return (BitmapImage)picture; }


            set { picture = value; }


        }


        private byte[] BufferFromImage(BitmapImage imageSource)
        {
            var ms = new MemoryStream();
            // Encodes the image as a single-frame PNG, so the stored bytes are PNG whatever format
            // the image was loaded from.
            var encoder = new PngBitmapEncoder { Frames = { BitmapFrame.Create(imageSource) } };
            encoder.Save(ms);
            return ms.ToArray();
        }


        private BitmapImage ImageFromBuffer(byte[] buffer)
        {
            var ms = new MemoryStream(buffer);
            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = ms;
            image.EndInit();
            return image;
        }

        public bool Save()
		{
			
			string statement;
			if (newRecord)
			{
				// A new record only needs the table's columns, so the whole table is selected to
				// give NewRow the right schema.
				statement = "SELECT * FROM Prizes";
			}
			else
			{
				// Loads just the row to change; if no row has this PrizeID, Rows[0] further down
				// throws.
				statement = String.Concat("SELECT * FROM Prizes WHERE PrizeID=", prizeID.ToString());
			}
            
            SQLiteCommand objCommand = new SQLiteCommand(App.ConnectionProject);
            objCommand.CommandText = statement;
            SQLiteDataAdapter dtaAdapter = new SQLiteDataAdapter(objCommand);
            SQLiteParameter param = new SQLiteParameter("@Picture");

            // Serialize to stream 
            byte[] img = picture == null ? null : BufferFromImage((BitmapImage)picture);
            // The picture goes in as a fixed parameter value rather than a row column, and the
            // same parameter object is added to both the insert and update commands.
            param.Value = img;

            dtaAdapter.InsertCommand = new SQLiteCommand("INSERT INTO Prizes (PrizeID, PrizeName, PrizeRatio, PresentTime, Quota, VoucherID, Picture) VALUES(@PrizeID,@PrizeName,@PrizeRatio,@PresentTime,@Quota,@VoucherID,@Picture)", App.ConnectionProject);
            // Each parameter takes its value from the same-named column of the changed row when
            // the adapter runs the command.
            dtaAdapter.InsertCommand.Parameters.Add("@PrizeID", DbType.Int32, 4, "PrizeID");
            dtaAdapter.InsertCommand.Parameters.Add("@PrizeName", DbType.String, 200, "PrizeName");
            dtaAdapter.InsertCommand.Parameters.Add("@PrizeRatio", DbType.Double, 8, "PrizeRatio");
            dtaAdapter.InsertCommand.Parameters.Add("@PresentTime", DbType.DateTime, 16, "PresentTime");
            dtaAdapter.InsertCommand.Parameters.Add("@Quota", DbType.Int32, 4, "Quota");
            dtaAdapter.InsertCommand.Parameters.Add("@VoucherID", DbType.Int32, 4, "VoucherID");
            dtaAdapter.InsertCommand.Parameters.Add(param);

            dtaAdapter.UpdateCommand = new SQLiteCommand("UPDATE Prizes SET PrizeName=@PrizeName,PrizeRatio=@PrizeRatio,PresentTime=@PresentTime,Quota=@Quota,VoucherID=@VoucherID,Picture=@Picture WHERE PrizeID=@PrizeID", App.ConnectionProject);
            dtaAdapter.UpdateCommand.Parameters.Add("@PrizeID", DbType.Int32, 4, "PrizeID");
            dtaAdapter.UpdateCommand.Parameters.Add("@PrizeName", DbType.String, 200, "PrizeName");
            dtaAdapter.UpdateCommand.Parameters.Add("@PrizeRatio", DbType.Double, 8, "PrizeRatio");
            dtaAdapter.UpdateCommand.Parameters.Add("@PresentTime", DbType.DateTime, 16, "PresentTime");
            dtaAdapter.UpdateCommand.Parameters.Add("@Quota", DbType.Int32, 4, "Quota");
            dtaAdapter.UpdateCommand.Parameters.Add("@VoucherID", DbType.Int32, 4, "VoucherID");
            dtaAdapter.UpdateCommand.Parameters.Add(param);

            DataSet prizeSet = new DataSet("Prizes");
            dtaAdapter.Fill(prizeSet);
            DataTable prizeTable = prizeSet.Tables[0];

            DataRow prizeRow;

            if (newRecord)
            {
                prizeRow = prizeTable.NewRow();
                prizeTable.Rows.Add(prizeRow);
                // PrizeID is set by the caller, not generated here; the row is already added, so
                // its state is Added and Update runs the insert command.
                prizeRow["PrizeID"] = prizeID;
            }
            else
            {
                prizeRow = prizeTable.Rows[0];
            }
            prizeRow["PrizeName"] = prizeName;
            prizeRow["PrizeRatio"] = prizeRatio;
            prizeRow["PresentTime"] = presentTime;
            // Quota is stored as an integer, 1 for true and 0 for false, matching the check in
            // Read.
            prizeRow["Quota"] = quota ? 1:0;
            prizeRow["VoucherID"] = voucherID;

            // Sends Added rows through InsertCommand and Modified rows through UpdateCommand.
            dtaAdapter.Update(prizeSet);

            // Returns true whenever no exception was thrown.
            return true;

		}


        public void GetPrizes()
        {

            var statement = "SELECT * FROM Prizes ORDER BY PrizeID";            
            SQLiteCommand cmmd = new SQLiteCommand(App.ConnectionProject);

            cmmd.CommandText = statement;

            dr = cmmd.ExecuteReader();
        }


        public bool Read()
        {
			
			int ordinal;
			// At the end of the results this returns false and leaves the fields holding the
			// previous row.
			if (!dr.Read())
			{
				return false;
			}

			// Gets the value of the 'PrizeID' column
			ordinal = dr.GetOrdinal("PrizeID");
			prizeID = dr.GetInt32(ordinal);

			// Gets the value of the 'PrizeName' column
			ordinal = dr.GetOrdinal("PrizeName");
			prizeName = dr.GetString(ordinal);

			ordinal = dr.GetOrdinal("PrizeRatio");
			prizeRatio = dr.GetDouble(ordinal);

			// Gets the value of the 'PresentTime' column
			ordinal = dr.GetOrdinal("PresentTime");
			presentTime = dr.GetDateTime(ordinal);

			ordinal = dr.GetOrdinal("Quota");
			// Only a stored 1 gives true; 0 or any other number, such as 2, gives false.
			quota = (dr.GetInt32(ordinal)==1)?true:false;

			ordinal = dr.GetOrdinal("VoucherID");
			voucherID = dr.GetInt32(ordinal);

			ordinal = dr.GetOrdinal("Picture");
			// A NULL picture comes back as DBNull, so the cast gives null and picture becomes null
			// instead of an image.
			byte[] buffer = dr.GetValue(ordinal) as byte[];
			picture = buffer == null ? null : ImageFromBuffer(buffer);

			return true;

		}


        public void CloseDataReader()
        {
            
            // Closing only an open reader lets this be called more than once after GetPrizes.
            if (!dr.IsClosed)
            {
                dr.Close();
            }

        }


        public int DeleteAll()
        {
            var statement = "DELETE FROM Prizes";
            SQLiteCommand cmmdDeleteDetailPlur = new SQLiteCommand(App.ConnectionProject);
            cmmdDeleteDetailPlur.CommandText = statement;
            // Returns the number of rows removed, 0 on an empty table.
            return cmmdDeleteDetailPlur.ExecuteNonQuery();
        }


        /// <summary>
        /// Other fields keep their defaults: newRecord is false, so Save updates unless NewRecord
        /// is set, and picture is null, so no image bytes are written.
        /// </summary>
        public clsPrize()
        {
            
            prizeName = "";

            presentTime = DateTime.Now;

        }

        
    }
}
