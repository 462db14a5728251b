/*
 * Maps rows of the SQLite table VoucherPicture to one object that holds a picture's voucher, name,
 * size, position and image, with the image stored in the database as PNG bytes. Save goes through
 * a data adapter: it loads matching rows into a DataSet, edits or adds one row from the fields,
 * and lets the adapter run the insert or update command. Reading works as a cursor:
 * GetVoucherPictures opens a reader kept in the shared field dr, each Read copies the next row
 * into the fields, and CloseDataReader ends it, so these calls must come in that order. The delete
 * methods run commands directly on App.ConnectionProject.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Media.Imaging;

namespace EggLottery
{
    class clsVoucherPicture
    {
        #region "Class Object"
        private bool newRecord;
        private int pictureID;
        private int voucherID;
        /// <summary>
        /// Held as object but only exposed as a string, so the getter's cast holds for anything set
        /// through PictureName or Read.
        /// </summary>
        private object pictureName = "";
        private double width;
        private double height;
        private double left;
        private double top;
        /// <summary>
        /// Holds a BitmapImage set through Picture or decoded by Read, and Save encodes it for the
        /// Picture column.
        /// </summary>
        private object picture;
        /// <summary>
        /// Holds the SQLiteDataReader opened by GetVoucherPictures; Read and CloseDataReader cast
        /// and use it, so calling them before GetVoucherPictures dereferences null.
        /// </summary>
        private object dr;
        #endregion

        #region "Class Property Set and Get"
        public bool NewRecord
        {
            get { return newRecord; }
            set { newRecord = value; }
        }

        public int PictureID
        {
            get { return pictureID; }
            set { pictureID = value; }
        }

        public int VoucherID
        {
            get { return voucherID; }
            set { voucherID = value; }
        }

        public string PictureName
        {
            get { return (string)pictureName; }
            set { pictureName = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public double Height
        {
            get { return height; }
            set { height = value; }
        }

        public double Left
        {
            get { return left; }
            set { left = value; }
        }

        public double Top
        {
            get { return top; }
            set { top = value; }
        }

        public BitmapImage Picture
        {
            get { return (BitmapImage)picture; }
            set { picture = value; }
        }
        #endregion

        #region "Class Method"

        #region "Methods Declaration"
        /// <summary>
        /// Encodes the image as a single-frame PNG into memory and returns the bytes; Save calls
        /// this on every save, so Picture needs to hold an image before Save.
        /// </summary>
        private byte[] BufferFromImage(BitmapImage imageSource)
        {
            MemoryStream stream = new MemoryStream();
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(imageSource));
            encoder.Save(stream);
            return stream.ToArray();
        }

        /// <summary>
        /// Decodes bytes written by BufferFromImage; the stream is set as StreamSource between
        /// BeginInit and EndInit and is not disposed, so it stays available to the image.
        /// </summary>
        private BitmapImage ImageFromBuffer(byte[] buffer)
        {
            MemoryStream stream = new MemoryStream(buffer);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }
        #endregion

        /// <summary>
        /// Returns true whenever it completes; database or lookup failures come out as exceptions
        /// from Fill, Rows[0] or Update.
        /// </summary>
        public bool Save()
        {
            string strSQLStatement;
            if (newRecord)
            {
                // The selected columns give the DataTable its schema for the new row; any rows
                // already there are left unchanged, so the adapter does not write them.
                strSQLStatement = "SELECT VoucherPicture.PictureID, VoucherPicture.VoucherID, VoucherPicture.PictureName, VoucherPicture.Width, VoucherPicture.Height, VoucherPicture.Left, VoucherPicture.Top FROM  VoucherPicture WHERE  (VoucherPicture.PictureID <= 0)";
            }
            else
            {
                strSQLStatement = "SELECT VoucherPicture.PictureID, VoucherPicture.VoucherID, VoucherPicture.PictureName, VoucherPicture.Width, VoucherPicture.Height, VoucherPicture.Left, VoucherPicture.Top FROM  VoucherPicture WHERE  (VoucherPicture.PictureID = @PictureID)";
            }

            SQLiteCommand comSQL = new SQLiteCommand(App.ConnectionProject);
            comSQL.CommandText = strSQLStatement;
            // Only the existing-record query contains @PictureID, so the parameter is bound only
            // in that case.
            if (!newRecord)
            {
                comSQL.Parameters.AddWithValue("@PictureID", pictureID);
            }

            SQLiteDataAdapter daSQL = new SQLiteDataAdapter(comSQL);

            // One parameter object, added to both the insert and update commands, carries the
            // image; it has no source column because neither select returns Picture, so its value
            // is fixed here from the current image.
            SQLiteParameter parPicture = new SQLiteParameter("@Picture");
            byte[] _Picture = BufferFromImage((BitmapImage)picture);
            parPicture.Value = _Picture;

            //*** INSERT SECTION ***
            daSQL.InsertCommand = new SQLiteCommand("INSERT INTO VoucherPicture(PictureID, VoucherID, PictureName, Width, Height, Left, Top, Picture) VALUES (@PictureID,@VoucherID, @PictureName, @Width, @Height, @Left, @Top, @Picture)", App.ConnectionProject);
            // This Add overload maps each parameter to a DataTable column, so the adapter takes
            // values from the edited row.
            daSQL.InsertCommand.Parameters.Add("@PictureID", DbType.Int32, 4, "PictureID");
            daSQL.InsertCommand.Parameters.Add("@VoucherID", DbType.Int32, 4, "VoucherID");
            daSQL.InsertCommand.Parameters.Add("@PictureName", DbType.String, 200, "PictureName");
            daSQL.InsertCommand.Parameters.Add("@Width", DbType.Double, 8, "Width");
            daSQL.InsertCommand.Parameters.Add("@Height", DbType.Double, 8, "Height");
            daSQL.InsertCommand.Parameters.Add("@Left", DbType.Double, 8, "Left");
            daSQL.InsertCommand.Parameters.Add("@Top", DbType.Double, 8, "Top");
            daSQL.InsertCommand.Parameters.Add(parPicture);

            //*** EDIT SECTION ***
            daSQL.UpdateCommand = new SQLiteCommand("UPDATE VoucherPicture SET PictureID = @PictureID,VoucherID = @VoucherID,PictureName = @PictureName,Width = @Width,Height = @Height,Left = @Left,Top = @Top,Picture = @Picture WHERE PictureID = @PictureID", App.ConnectionProject);
            // PictureID is both set and matched, so the update keeps the key the row was loaded
            // with.
            daSQL.UpdateCommand.Parameters.Add("@PictureID", DbType.Int32, 4, "PictureID");
            daSQL.UpdateCommand.Parameters.Add("@VoucherID", DbType.Int32, 4, "VoucherID");
            daSQL.UpdateCommand.Parameters.Add("@PictureName", DbType.String, 200, "PictureName");
            daSQL.UpdateCommand.Parameters.Add("@Width", DbType.Double, 8, "Width");
            daSQL.UpdateCommand.Parameters.Add("@Height", DbType.Double, 8, "Height");
            daSQL.UpdateCommand.Parameters.Add("@Left", DbType.Double, 8, "Left");
            daSQL.UpdateCommand.Parameters.Add("@Top", DbType.Double, 8, "Top");
            daSQL.UpdateCommand.Parameters.Add(parPicture);

            //*** CORE LOGIC ***
            DataSet ds = new DataSet("VoucherPicture");
            // Fills Tables[0] with the schema and the rows matching the select.
            daSQL.Fill(ds);
            DataTable dtb;
            DataRow dr;
            dtb = ds.Tables[0];

            if (newRecord)
            {
                // An added row has state Added, so Update runs InsertCommand; for example, with
                // pictureID 7 it inserts a row with PictureID 7, since the key comes from the
                // field and is not generated.
                dr = dtb.NewRow();
                dtb.Rows.Add(dr);
                dr["PictureID"] = pictureID;
            }
            else
            {
                // The row matched by pictureID; if none matches, Rows[0] throws
                // IndexOutOfRangeException. Changing its fields lets Update run UpdateCommand.
                dr = dtb.Rows[0];
            }

            dr["VoucherID"] = voucherID;
            dr["PictureName"] = pictureName;
            dr["Width"] = width;
            dr["Height"] = height;
            dr["Left"] = left;
            dr["Top"] = top;
            // Sends each changed row in the DataSet through the insert or update command chosen by
            // its row state.
            daSQL.Update(ds);

            return true;
        }

        /// <summary>
        /// Opens a reader over every picture of the voucher, ordered by PictureID, and keeps it in
        /// dr for Read instead of returning it.
        /// </summary>
        public void GetVoucherPictures(int intVoucherID)
        {
            string strSQLStatement = "SELECT PictureID, VoucherID, PictureName, Width, Height, Left, Top, Picture FROM VoucherPicture WHERE VoucherPicture.VoucherID = @VoucherID ORDER BY VoucherPicture.PictureID";
            SQLiteCommand comSQL = new SQLiteCommand(App.ConnectionProject);
            comSQL.CommandText = strSQLStatement;
            comSQL.Parameters.AddWithValue("@VoucherID", intVoucherID);
            dr = comSQL.ExecuteReader();
        }

        /// <summary>
        /// Advances the shared reader and copies the row into the fields, returning true; at the
        /// end it returns false and the fields keep the previous row's values.
        /// </summary>
        public bool Read()
        {
            int intIndex;
            if (((System.Data.SQLite.SQLiteDataReader)dr).Read())
            {
                // Columns are found by name with GetOrdinal, so the order of the select list does
                // not matter.
                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("PictureID");
                pictureID = ((System.Data.SQLite.SQLiteDataReader)dr).GetInt32(intIndex);

                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("VoucherID");
                voucherID = ((System.Data.SQLite.SQLiteDataReader)dr).GetInt32(intIndex);

                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("PictureName");
                pictureName = ((System.Data.SQLite.SQLiteDataReader)dr).GetString(intIndex);

                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("Width");
                width = ((System.Data.SQLite.SQLiteDataReader)dr).GetDouble(intIndex);

                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("Height");
                height = ((System.Data.SQLite.SQLiteDataReader)dr).GetDouble(intIndex);

                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("Left");
                left = ((System.Data.SQLite.SQLiteDataReader)dr).GetDouble(intIndex);

                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("Top");
                top = ((System.Data.SQLite.SQLiteDataReader)dr).GetDouble(intIndex);

                intIndex = ((System.Data.SQLite.SQLiteDataReader)dr).GetOrdinal("Picture");

                // The Picture blob comes back as a byte array and is decoded into a new
                // BitmapImage.
                byte[] _buffer = (byte[])((System.Data.SQLite.SQLiteDataReader)dr).GetValue(intIndex);
                picture = ImageFromBuffer(_buffer);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void CloseDataReader()
        {
            // Close is skipped when the reader is already closed, so calling this twice is
            // harmless.
            if (!((System.Data.SQLite.SQLiteDataReader)dr).IsClosed)
            {
                ((System.Data.SQLite.SQLiteDataReader)dr).Close();
            }
        }

        /// <summary>
        /// Removes every picture of the given voucher and returns the number of rows deleted, zero
        /// if it had none.
        /// </summary>
        public int DeleteVoucherPicture(int intVoucherID)
        {
            string sSQL = "DELETE FROM VoucherPicture WHERE VoucherID = @VoucherID";
            SQLiteCommand sqlCom = new SQLiteCommand(App.ConnectionProject);
            sqlCom.CommandText = sSQL;
            sqlCom.Parameters.AddWithValue("@VoucherID", intVoucherID);
            return sqlCom.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes all rows of VoucherPicture regardless of voucher and returns how many were
        /// deleted.
        /// </summary>
        public int DeleteAll()
        {
            string sSQL = "DELETE FROM VoucherPicture";
            SQLiteCommand sqlCom = new SQLiteCommand(App.ConnectionProject);
            sqlCom.CommandText = sSQL;
            return sqlCom.ExecuteNonQuery();
        }
        #endregion
    }
}
