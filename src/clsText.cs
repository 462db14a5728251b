/*
 * Maps rows of the SQLite table Texts to one mutable object holding a text's content, font,
 * colour, position, angle and direction. Save writes the current fields back through a data
 * adapter: it inserts a new row when NewRecord is set, and otherwise updates the row whose id
 * matches ID. Reading works as a cursor. GetTexts opens a reader over every row into the shared dr
 * field, each Read call copies the next row into the fields, and CloseDataReader ends it, so Read
 * and CloseDataReader need GetTexts to have run first. DeleteAll empties the table, and all
 * database work goes through App.ConnectionProject.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SQLite;

namespace EggLottery
{
    class clsText
    {
        #region Constructor
        /// <summary>
        /// Starting the string-backed fields at empty means a fresh object returns "" from Content,
        /// FontName and Color, and Save writes "" rather than null for them.
        /// </summary>
        public clsText()
        {
            this.textContent = string.Empty;
            this.fontName = string.Empty;
            this.color = string.Empty;
        }
        #endregion

        #region Variables

        
        /// <summary>
        /// Chooses between insert and update in Save; neither Save nor Read changes it, so the
        /// caller sets it.
        /// </summary>
        private bool newRecord;
        private int textID;
        /// <summary>
        /// The string-valued fields are held as object, and their properties cast back to string on
        /// every get.
        /// </summary>
        private object textContent;
        private object fontName;
        private double fontSize;
        private bool fontItalic;
        private bool fontBold;
        private object color;
        private double textAngle;
        private double left;
        private double top;
        private int textDirection;

        /// <summary>
        /// Holds the SQLiteDataReader opened by GetTexts, shared by Read and CloseDataReader; it is
        /// typed object, so each use casts it.
        /// </summary>
        private object dr;

        #endregion

        #region Properties
        public bool NewRecord
        {
            get { return this.newRecord; }
            set { this.newRecord = value; }
        }
        public int ID
        {
            get { return this.textID; }
            set { this.textID = value; }
        }
        public string Content
        {
            get { return (string)this.textContent; }
            set { this.textContent = value; }
        }
        public string FontName
        {
            get { return (string)this.fontName; }
            set { this.fontName = value; }
        }
        public double FontSize
        {
            get { return this.fontSize; }
            set { this.fontSize = value; }
        }        
        public bool FontItalic
        {
            get { return this.fontItalic; }
            set { this.fontItalic = value; }
        }
        public bool FontBold
        {
            get { return this.fontBold; }
            set { this.fontBold = value; }
        }

        public string Color
        {
            get { return (string)this.color; }
            set { this.color = value; }
        }
        public double Angle
        {
            get { return this.textAngle; }
            set { this.textAngle = value; }
        }
        public double Left
        {
            get { return this.left; }
            set { this.left = value; }
        }
        public double Top
        {
            get { return this.top; }
            set { this.top = value; }
        }
        public int Direction
        {
            get { return this.textDirection; }
            set { this.textDirection = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a DataSet from a SELECT, adds or edits one DataRow from the fields, and lets the
        /// adapter turn that row change into the matching INSERT or UPDATE.
        /// </summary>
        public bool Save()
        {
            string sql;
            if (newRecord)
            {
                // For a new record the query only has to give the DataTable the Texts columns; any
                // rows it loads are left untouched and so are not written back.
                sql = "SELECT * FROM Texts";
            }
            else
            {
                // For an existing record the row is picked by textID, and that row must exist,
                // because dt.Rows[0] throws when the result is empty.
                sql = "SELECT * FROM Texts WHERE id=" + this.textID.ToString();
            }

            using System.Data.SQLite.SQLiteCommand cmInsertText = new System.Data.SQLite.SQLiteCommand(App.ConnectionProject);
            cmInsertText.CommandText = sql;
            using SQLiteDataAdapter daText = new SQLiteDataAdapter(cmInsertText);
            // The id is taken from the row as given, so ID has to be assigned before a new record
            // is saved.
            daText.InsertCommand = new SQLiteCommand("INSERT INTO Texts(id,TextContent,FontName,FontSize,FontItalic,FontBold,Color,Left,Top,Angle,TextDirection) values (@id,@TextContent,@FontName,@FontSize,@FontItalic,@FontBold,@Color,@Left,@Top,@Angle,@TextDirection);", App.ConnectionProject);
            // Each parameter names its source column, so the adapter fills it from the DataRow
            // field of that name when it executes.
            daText.InsertCommand.Parameters.Add("@id", DbType.Int32, 4, "id");
            daText.InsertCommand.Parameters.Add("@TextContent", DbType.String, 256, "TextContent");
            daText.InsertCommand.Parameters.Add("@FontName", DbType.String, 16, "FontName");
            daText.InsertCommand.Parameters.Add("@FontSize", DbType.Double, 8, "FontSize");
            daText.InsertCommand.Parameters.Add("@FontItalic", DbType.Int32, 4, "FontItalic");
            daText.InsertCommand.Parameters.Add("@FontBold", DbType.Int32, 4, "FontBold");
            daText.InsertCommand.Parameters.Add("@Color", DbType.String, 16, "Color");
            daText.InsertCommand.Parameters.Add("@Left", DbType.Double, 8, "Left");
            daText.InsertCommand.Parameters.Add("@Top", DbType.Double, 8, "Top");
            daText.InsertCommand.Parameters.Add("@Angle", DbType.Double, 8, "Angle");
            daText.InsertCommand.Parameters.Add("@TextDirection", DbType.Int32, 4, "TextDirection");

            // Every column except id is rewritten, and id is used only to find the row.
            daText.UpdateCommand = new SQLiteCommand("UPDATE Texts SET TextContent=@TextContent,FontName=@FontName,FontSize=@FontSize,FontItalic=@FontItalic,FontBold=@FontBold,Color=@Color,Left=@Left,Top=@Top,Angle=@Angle,TextDirection=@TextDirection WHERE id=@id;", App.ConnectionProject);
            daText.UpdateCommand.Parameters.Add("@id", DbType.Int32, 4, "id");
            daText.UpdateCommand.Parameters.Add("@TextContent", DbType.String, 256, "TextContent");
            daText.UpdateCommand.Parameters.Add("@FontName", DbType.String, 16, "FontName");
            daText.UpdateCommand.Parameters.Add("@FontSize", DbType.Double, 8, "FontSize");
            daText.UpdateCommand.Parameters.Add("@FontItalic", DbType.Int32, 4, "FontItalic");
            daText.UpdateCommand.Parameters.Add("@FontBold", DbType.Int32, 4, "FontBold");
            daText.UpdateCommand.Parameters.Add("@Color", DbType.String, 16, "Color");
            daText.UpdateCommand.Parameters.Add("@Left", DbType.Double, 8, "Left");
            daText.UpdateCommand.Parameters.Add("@Top", DbType.Double, 8, "Top");
            daText.UpdateCommand.Parameters.Add("@Angle", DbType.Double, 8, "Angle");
            daText.UpdateCommand.Parameters.Add("@TextDirection", DbType.Int32, 4, "TextDirection");

            DataSet ds = new DataSet("Text");
            // Runs the SELECT above and creates ds.Tables[0] with the table's columns.
            daText.Fill(ds);
            DataTable dt = ds.Tables[0];
            DataRow dr;
            if (this.newRecord)
            {
                dr = dt.NewRow();
                // Adding the row marks it Added, so Update issues the InsertCommand for it.
                dt.Rows.Add(dr);
                dr["id"] = this.textID;
            }
            else
            {
                // Assigning values to this loaded row marks it Modified, so Update issues the
                // UpdateCommand instead.
                dr = dt.Rows[0];
            }

            dr["TextContent"] = this.textContent;
            dr["FontName"] = this.fontName;
            dr["FontSize"] = this.fontSize;
            dr["FontItalic"] = this.fontItalic;
            dr["FontBold"] = this.fontBold;
            dr["Color"] = this.color;                
            dr["Angle"] = this.textAngle;
            dr["Left"] = this.left;
            dr["Top"] = this.top;
            dr["TextDirection"] = this.textDirection;

            // Sends only the rows whose state changed, which here is the single row just added or
            // edited.
            daText.Update(ds);

            // True is returned whenever the method gets this far; database errors surface as
            // exceptions, not as false.
            return true;

        }
        /// <summary>
        /// Opens a reader over every row of Texts and leaves it in dr for Read to step through.
        /// </summary>
        public void GetTexts()
        {
            string sql;

            sql = "SELECT * FROM Texts";

            System.Data.SQLite.SQLiteCommand cmText;
            cmText = new System.Data.SQLite.SQLiteCommand(App.ConnectionProject);
            cmText.CommandText = sql;
            dr = cmText.ExecuteReader();
        }
        /// <summary>
        /// Advances the shared reader one row and copies every column, looked up by name, into the
        /// fields, so the object then describes that row. It returns false once past the last row
        /// and leaves the fields holding the previous row's values.
        /// </summary>
        public bool Read()
        {
            int i;
            if (((System.Data.SQLite.SQLiteDataReader)this.dr).Read() == true)
            {
                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("id");
                this.textID = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetInt32(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("TextContent");
                this.textContent = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetString(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("FontName");
                this.fontName = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetString(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("FontSize");
                this.fontSize = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetDouble(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("FontItalic");
                // Only a stored 1 reads as true; 0 or any other integer gives false.
                this.fontItalic = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetInt16(i)==1;

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("FontBold");
                this.fontBold = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetInt16(i) == 1;

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("Color");
                this.color = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetString(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("Left");
                this.left = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetDouble(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("Top");
                this.top = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetDouble(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("Angle");
                this.textAngle = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetDouble(i);

                i = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetOrdinal("TextDirection");
                // After a successful Read with NewRecord false, Save would update this same row by
                // its id.
                this.textDirection = ((System.Data.SQLite.SQLiteDataReader)this.dr).GetInt32(i);




                return true;
            }
            else
            {
                return false;
            }
        }
        public void CloseDataReader()
        {
            // The IsClosed check lets this be called more than once without error.
            if (!((System.Data.SQLite.SQLiteDataReader)this.dr).IsClosed)
                ((System.Data.SQLite.SQLiteDataReader)this.dr).Close();
        }
        /// <summary>
        /// Deletes every row of Texts and returns the row count ExecuteNonQuery reports, which is 0
        /// for an empty table.
        /// </summary>
        public int DeleteAll()
        {
            string sql = "DELETE FROM Texts";
            System.Data.SQLite.SQLiteCommand cmDelText;
            using (cmDelText = new System.Data.SQLite.SQLiteCommand(App.ConnectionProject))
            {
                cmDelText.CommandText = sql;
                return cmDelText.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
