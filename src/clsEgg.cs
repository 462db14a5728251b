/*
 * Holds one egg's position, size, colour, text styling and optional picture in memory, and moves
 * that data to and from the tblEgg table over App.ConnectionProject. Save loads either the whole
 * table or the row matching eggID into a DataSet. It copies the fields into a new or existing
 * DataRow, and a SQLiteDataAdapter then runs the matching insert or update. The picture goes in as
 * PNG bytes through a separate parameter. Reading takes three steps: GetEggs or GetEgg opens a
 * reader kept in the dr field, each Read call loads the next row into the fields until it returns
 * false, and CloseDataReader ends it. DeleteAll empties the table.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Media.Imaging;
using System.Data.SQLite;

namespace EggLottery
{
    class clsEgg
    {
        /// <summary>
        /// Decides the path Save takes: true adds a new row carrying eggID, false changes the
        /// existing row with eggID. Only the constructor's default (false) and the NewRecord setter
        /// affect it, so callers must set it before Save.
        /// </summary>
        bool newRecord;
        int eggID;
        double eggLeft;
        double eggTop;
        double eggWidth;
        /// <summary>
        /// The string-valued fields are held as object, and the properties cast them back to
        /// string; the constructor gives them empty strings.
        /// </summary>
        object eggColor;
        object text;
        object fontName;
        double fontSize;
        bool fontItalic;
        bool fontBold;
        object textColor;
        int textDirection;
        /// <summary>
        /// Holds a BitmapImage or null; null is saved as no picture bytes and is what Read restores
        /// when the Picture column is NULL.
        /// </summary>
        object picture;
        double pictureLeft;
        double pictureTop;
        double pictureScale;
        /// <summary>
        /// The SQLiteDataReader opened by GetEggs or GetEgg, typed as object and cast back in Read
        /// and CloseDataReader; it stays open between calls so Read can step through rows one at a
        /// time.
        /// </summary>
        object dr;

        public bool NewRecord
        {
            get { return newRecord; }
            set { newRecord = value; }
        }

        public int EggID
        {
            get { return eggID; }
            set { eggID = value; }
        }

        public double EggLeft
        {
            get { return eggLeft; }
            set { eggLeft = value; }
        }

        public double EggTop
        {
            get { return eggTop; }
            set { eggTop = value; }
        }

        public double EggWidth
        {
            get { return eggWidth; }
            set { eggWidth = value; }
        }

        /// <summary>
        /// Derived only, with no setter: the height is always 1.3 times the width, so the
        /// constructor's width of 100 gives 130.
        /// </summary>
        public double EggHeight
        {
            get { return eggWidth * 1.3; }
        }

        public string EggColor
        {
            get { return (string)eggColor; }
            set { eggColor = value; }
        }

        public string Text
        {
            get { return (string)text; }
            set { text = value; }
        }

        public string FontName
        {
            get { return (string)fontName; }
            set { fontName = value; }
        }

        public double FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        public bool FontItalic
        {
            get { return fontItalic; }
            set { fontItalic = value; }
        }

        public bool FontBold
        {
            get { return fontBold; }
            set { fontBold = value; }
        }

        public string TextColor
        {
            get { return (string)textColor; }
            set { textColor = value; }
        }

        public int TextDirection
        {
            get { return textDirection; }
            set { textDirection = value; }
        }

        public BitmapImage Picture
        {
            get { return (BitmapImage)picture; }
            set { picture = value; }
        }

        public double PictureLeft
        {
            get { return pictureLeft; }
            set { pictureLeft = value; }
        }

        public double PictureTop
        {
            get { return pictureTop; }
            set { pictureTop = value; }
        }

        public double PictureScale
        {
            get { return pictureScale; }
            set { pictureScale = value; }
        }

        /// <summary>
        /// Re-encodes the image as a single-frame PNG, whatever its source format, and copies the
        /// bytes out with ToArray so the array stays valid after the stream is disposed.
        /// </summary>
        byte[] BufferFromImage(BitmapImage imageSource)
        {
            using (MemoryStream mStream = new MemoryStream())
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(imageSource));
                encoder.Save(mStream);
                return mStream.ToArray();
            }
        }

        /// <summary>
        /// Builds a bitmap whose source is a stream over the stored bytes; StreamSource is set
        /// between BeginInit and EndInit, the window in which BitmapImage accepts its source.
        /// </summary>
        BitmapImage ImageFromBuffer(Byte[] buffer)
        {
            MemoryStream mStream = new MemoryStream(buffer);
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = mStream;
            bi.EndInit();
            return bi;
        }
        /// <summary>
        /// Writes this egg's fields to tblEgg and returns true; errors from the database are not
        /// caught and reach the caller as exceptions.
        /// </summary>
        public bool Save()
        {
            string strSQL = "";
            // For a new record the select loads every row, but only the row added below is in the
            // Added state, so Update inserts just that one and leaves the loaded rows untouched.
            if (newRecord)
                strSQL = "SELECT * FROM tblEgg";
            else
                strSQL = "SELECT * FROM tblEgg WHERE EggID = " + eggID.ToString();
            // The adapter fills each named parameter from the DataRow column given as its source
            // column, so these names must stay in step with the table's columns.
            string strInsertSQL = "INSERT INTO tblEgg " +
                    "(EggID," +
                    "EggLeft," +
                    "EggTop," +
                    "EggWidth," +
                    "EggColor," +
                    "Text," +
                    "FontName," +
                    "FontSize," +
                    "FontItalic," +
                    "FontBold," +
                    "TextColor," +
                    "TextDirection," +
                    "Picture," +
                    "PictureLeft," +
                    "PictureTop," +
                    "PictureScale)" +
                    " VALUES (" +
                    "@EggID," +
                    "@EggLeft," +
                    "@EggTop," +
                    "@EggWidth," +
                    "@EggColor," +
                    "@Text," +
                    "@FontName," +
                    "@FontSize," +
                    "@FontItalic," +
                    "@FontBold," +
                    "@TextColor," +
                    "@TextDirection," +
                    "@Picture," +
                    "@PictureLeft," +
                    "@PictureTop," +
                    "@PictureScale " +
                     ")";
            // EggID is both set and matched here from the same parameter, so the row keeps its
            // key.
            string strUpdateSQL = "UPDATE tblEgg SET " +
                     "  EggID = @EggID " +
                     ", EggLeft = @EggLeft " +
                     ", EggTop = @EggTop " +
                     ", EggWidth = @EggWidth " +
                     ", EggColor = @EggColor " +
                     ", Text = @Text " +
                     ", FontName = @FontName " +
                     ", FontSize = @FontSize " +
                     ", FontItalic = @FontItalic " +
                     ", FontBold = @FontBold " +
                     ", TextColor = @TextColor " +
                     ", TextDirection = @TextDirection " +
                     ", Picture = @Picture " +
                     ", PictureLeft = @PictureLeft " +
                     ", PictureTop = @PictureTop " +
                     ", PictureScale = @PictureScale " +
                     " WHERE EggID = @EggID ";
            using SQLiteCommand cmd = new SQLiteCommand(App.ConnectionProject);
            // This command serves only as the adapter's select, supplying both the rows and the
            // column schema for Fill.
            cmd.CommandText = strSQL;
            using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            // Save picture as bytes
            byte[] buffer = null;
            // The picture parameter has no source column, so the adapter does not take its value
            // from the row; its value is set once from the picture field and the same parameter
            // object is added to both commands.
            SQLiteParameter pPicture = new SQLiteParameter("@Picture");
            // With no picture, buffer stays null.
            if (picture != null)
            {
                buffer = BufferFromImage((BitmapImage)picture);
            }
            pPicture.Value = buffer;
            da.InsertCommand = new SQLiteCommand(strInsertSQL, App.ConnectionProject);
            // The arguments are name, DbType, size and source column; the source column names the
            // DataRow column read each time the command runs.
            da.InsertCommand.Parameters.Add("@EggID", System.Data.DbType.Int32, 4, "EggID");
            da.InsertCommand.Parameters.Add("@EggLeft", System.Data.DbType.Double, 8, "EggLeft");
            da.InsertCommand.Parameters.Add("@EggTop", System.Data.DbType.Double, 8, "EggTop");
            da.InsertCommand.Parameters.Add("@EggWidth", System.Data.DbType.Double, 8, "EggWidth");
            da.InsertCommand.Parameters.Add("@EggColor", System.Data.DbType.String, 16, "EggColor");
            da.InsertCommand.Parameters.Add("@Text", System.Data.DbType.String, 64, "Text");
            da.InsertCommand.Parameters.Add("@FontName", System.Data.DbType.String, 64, "FontName");
            da.InsertCommand.Parameters.Add("@FontSize", System.Data.DbType.Double, 8, "FontSize");
            // FontItalic and FontBold are declared as Int32, while the row receives the bool
            // fields.
            da.InsertCommand.Parameters.Add("@FontItalic", System.Data.DbType.Int32, 4, "FontItalic");
            da.InsertCommand.Parameters.Add("@FontBold", System.Data.DbType.Int32, 4, "FontBold");
            da.InsertCommand.Parameters.Add("@TextColor", System.Data.DbType.String, 16, "TextColor");
            da.InsertCommand.Parameters.Add("@TextDirection", System.Data.DbType.Int32, 4, "TextDirection");
            da.InsertCommand.Parameters.Add("@PictureLeft", System.Data.DbType.Double, 8, "PictureLeft");
            da.InsertCommand.Parameters.Add("@PictureTop", System.Data.DbType.Double, 8, "PictureTop");
            da.InsertCommand.Parameters.Add("@PictureScale", System.Data.DbType.Double, 8, "PictureScale");
            da.InsertCommand.Parameters.Add(pPicture);

            da.UpdateCommand = new SQLiteCommand(strUpdateSQL, App.ConnectionProject);
            da.UpdateCommand.Parameters.Add("@EggID", System.Data.DbType.Int32, 4, "EggID");
            da.UpdateCommand.Parameters.Add("@EggLeft", System.Data.DbType.Double, 8, "EggLeft");
            da.UpdateCommand.Parameters.Add("@EggTop", System.Data.DbType.Double, 8, "EggTop");
            da.UpdateCommand.Parameters.Add("@EggWidth", System.Data.DbType.Double, 8, "EggWidth");
            da.UpdateCommand.Parameters.Add("@EggColor", System.Data.DbType.String, 16, "EggColor");
            da.UpdateCommand.Parameters.Add("@Text", System.Data.DbType.String, 64, "Text");
            da.UpdateCommand.Parameters.Add("@FontName", System.Data.DbType.String, 64, "FontName");
            da.UpdateCommand.Parameters.Add("@FontSize", System.Data.DbType.Double, 8, "FontSize");
            da.UpdateCommand.Parameters.Add("@FontItalic", System.Data.DbType.Int32, 4, "FontItalic");
            da.UpdateCommand.Parameters.Add("@FontBold", System.Data.DbType.Int32, 4, "FontBold");
            da.UpdateCommand.Parameters.Add("@TextColor", System.Data.DbType.String, 16, "TextColor");
            da.UpdateCommand.Parameters.Add("@TextDirection", System.Data.DbType.Int32, 4, "TextDirection");
            da.UpdateCommand.Parameters.Add("@PictureLeft", System.Data.DbType.Double, 8, "PictureLeft");
            da.UpdateCommand.Parameters.Add("@PictureTop", System.Data.DbType.Double, 8, "PictureTop");
            da.UpdateCommand.Parameters.Add("@PictureScale", System.Data.DbType.Double, 8, "PictureScale");
            da.UpdateCommand.Parameters.Add(pPicture);

            // Fill creates one table shaped like the select result; with no matching rows it is
            // still created, but empty.
            DataSet ds = new DataSet("RecordText");
            da.Fill(ds);
            DataTable dt = ds.Tables[0];
            DataRow dr;
            // EggID is written only into a new row; an existing row already holds eggID because
            // the select matched on it.
            if (newRecord)
            {
                dr = dt.NewRow();
                dt.Rows.Add(dr);
                dr["EggID"] = eggID;
            }
            else
            {
                // If no row has eggID, Rows[0] throws IndexOutOfRangeException.
                dr = dt.Rows[0];
            }
            // Assigning these columns puts an unchanged row into the Modified state, which is what
            // makes Update run the update command for it; the Picture column is not set here
            // because its value comes from pPicture.
            dr["EggLeft"] = eggLeft;
            dr["EggTop"] = eggTop;
            dr["EggWidth"] = eggWidth;
            dr["EggColor"] = eggColor;
            dr["Text"] = text;
            dr["FontName"] = fontName;
            dr["FontSize"] = fontSize;
            dr["FontItalic"] = fontItalic;
            dr["FontBold"] = fontBold;
            dr["TextColor"] = textColor;
            dr["TextDirection"] = textDirection;
            dr["PictureLeft"] = pictureLeft;
            dr["PictureTop"] = pictureTop;
            dr["PictureScale"] = pictureScale;
            // Update runs InsertCommand for Added rows and UpdateCommand for Modified rows.
            da.Update(ds);
            return true;
        }

        /// <summary>
        /// Opens a reader over every egg and keeps it in dr; the caller then calls Read until it
        /// returns false, and after that CloseDataReader.
        /// </summary>
        public void GetEggs()
        {
            string strSQL = "SELECT * FROM tblEgg";
            SQLiteCommand selectCommand = new SQLiteCommand(App.ConnectionProject);
            selectCommand.CommandText = strSQL;
            dr = selectCommand.ExecuteReader();
        }

        /// <summary>
        /// Same as GetEggs but limited to rows whose EggID equals the argument. The argument
        /// shadows the field, and the field changes only when Read loads a row.
        /// </summary>
        public void GetEgg(int eggID)
        {
            string strSQL = "SELECT * FROM tblEgg" +
                " WHERE EggID = " + eggID.ToString();
            SQLiteCommand selectCommand = new SQLiteCommand(App.ConnectionProject);
            selectCommand.CommandText = strSQL;
            dr = selectCommand.ExecuteReader();
        }
        /// <summary>
        /// Needs GetEggs or GetEgg to have been called first, otherwise dr is null and the calls on
        /// it throw. Returns false without touching any field once the rows run out.
        /// </summary>
        public bool Read()
        {
            int colNo;
            byte[] picBuffer;
            if (!((SQLiteDataReader)dr).Read())
            {
                return false;
            }
            // Each column is found by name, so the order of columns in tblEgg does not matter.
            colNo = ((SQLiteDataReader)dr).GetOrdinal("EggID");
            eggID = ((SQLiteDataReader)dr).GetInt32(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("EggLeft");
            eggLeft = ((SQLiteDataReader)dr).GetDouble(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("EggTop");
            eggTop = ((SQLiteDataReader)dr).GetDouble(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("EggWidth");
            eggWidth = ((SQLiteDataReader)dr).GetDouble(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("EggColor");
            eggColor = ((SQLiteDataReader)dr).GetString(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("Text");
            text = ((SQLiteDataReader)dr).GetString(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("FontName");
            fontName = ((SQLiteDataReader)dr).GetString(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("FontSize");
            fontSize = ((SQLiteDataReader)dr).GetDouble(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("FontItalic");
            // Only a stored 1 counts as true; 0 and any other value give false.
            fontItalic = (((SQLiteDataReader)dr).GetInt16(colNo) == 1);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("FontBold");
            fontBold = (((SQLiteDataReader)dr).GetInt16(colNo) == 1);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("TextColor");
            textColor = ((SQLiteDataReader)dr).GetString(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("TextDirection");
            textDirection = ((SQLiteDataReader)dr).GetInt32(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("PictureLeft");
            pictureLeft = ((SQLiteDataReader)dr).GetDouble(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("PictureTop");
            pictureTop = ((SQLiteDataReader)dr).GetDouble(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("PictureScale");
            pictureScale = ((SQLiteDataReader)dr).GetDouble(colNo);
            colNo = ((SQLiteDataReader)dr).GetOrdinal("Picture");
            // A NULL Picture column clears any picture left from the previous row instead of
            // keeping it.
            if (((SQLiteDataReader)dr).GetValue(colNo) == System.DBNull.Value)
            {
                picture = null;
            }
            else
            {
                picBuffer = (byte[])(((SQLiteDataReader)dr).GetValue(colNo));
                picture = ImageFromBuffer(picBuffer);
            }
            return true;
        }

        /// <summary>
        /// Does nothing if no reader was ever opened or it is already closed, so it can be called
        /// more than once.
        /// </summary>
        public void CloseDataReader()
        {
            if (dr != null)
            {
                if (!((SQLiteDataReader)dr).IsClosed)
                {
                    ((SQLiteDataReader)dr).Close();
                }
            }
        }
        /// <summary>
        /// Removes every egg row and returns the count of rows deleted as reported by
        /// ExecuteNonQuery.
        /// </summary>
        public int DeleteAll()
        {
            string strSQL = "DELETE FROM tblEgg";
            using SQLiteCommand cmd = new SQLiteCommand(App.ConnectionProject);
            cmd.CommandText = strSQL;
            return cmd.ExecuteNonQuery();
        }
        /// <summary>
        /// The empty strings keep the string properties from returning null before Read or a setter
        /// runs. Width 100 gives a height of 130, and a picture scale of 1 leaves the picture at
        /// its own size. NewRecord and EggID keep their defaults of false and 0.
        /// </summary>
        public clsEgg(
          )
        {
            EggColor = String.Empty;
            TextColor = String.Empty;
            Text = String.Empty;
            FontName = String.Empty;
            EggWidth = 100;
            pictureScale = 1;
        }
    }
}
