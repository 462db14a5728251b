/*
 * Maps rows of the Voucher_Texts SQLite table to an object holding one text item's content, font,
 * colour, angle, direction, position and wildcard flag, using the shared connection
 * App.ConnectionProject. Save writes the fields back: it fills a DataSet with either the stored
 * row or only the table's columns, copies the fields into a DataRow, and lets a SQLiteDataAdapter
 * run INSERT or UPDATE according to that row's state. Reading works as a cursor: GetVoucherTexts
 * opens a reader kept in the dr field, each Read call copies the next row into this same object's
 * fields, and CloseDataReader ends it. Read and CloseDataReader use dr directly, so
 * GetVoucherTexts must run first or they throw NullReferenceException. DeleteVoucherText and
 * DeleteAll remove rows with plain SQL and return the affected count.
 */
using System.Data;
using System.Data.SQLite;

namespace EggLottery
{
    /// <summary>
    /// 整单文本数据实体类
    /// </summary>
    class clsVoucherText
    {
        #region 整单文本实体
        /// <summary>
        /// 判断记录是否从从数据库中取出来的
        /// </summary>
        private bool newRecord;
        /// <summary>
        /// 文本ID
        /// </summary>
        private int textID;
        /// <summary>
        /// 单据ID
        /// </summary>
        private int voucherID;
        /// <summary>
        /// 文本信息
        /// </summary>
        private object text;
        /// <summary>
        /// Die字体名称
        /// </summary>
        private object fontName;
        /// <summary>
        /// Die字体大小
        /// </summary>
        private double fontSize;
        /// <summary>
        /// Die字体是否斜体
        /// </summary>
        private bool fontItalic;
        /// <summary>
        /// Die字体是否粗体
        /// </summary>
        private bool fontBold;
        /// <summary>
        /// Die字体颜色
        /// </summary>
        private object color;
        /// <summary>
        /// Die角度
        /// </summary>
        private double angle;
        /// <summary>
        /// Die方向
        /// </summary>
        private int direction;
        /// <summary>
        /// Die文本的Left坐标
        /// </summary>
        private double left;
        /// <summary>
        /// Die文本Top的坐标
        /// </summary>
        private double top;
        /// <summary>
        /// 是否包含变量标识符
        /// </summary>
        private bool hasWildcard;
        /// <summary>
        /// 数据读取器
        /// </summary>
        private SQLiteDataReader dr;

        /// <summary>
        /// 判断文本是否是第一次写入数据库
        /// </summary>
        public bool NewRecord
        {
            // Save reads this flag to choose between adding a fresh row and editing the row
            // fetched by textID. Read never changes it and a bool field defaults to false, so
            // callers must set it to true before saving a new text.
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
        /// 获取或设置文本ID
        /// </summary>
        public int TextID
        {
            get
            {
                return textID;
            }
            set
            {
                textID = value;
            }
        }

        /// <summary>
        /// 获取或设置单据对象ID
        /// </summary>
        public int VoucherID
        {
            get
            {
                return voucherID;
            }
            set
            {
                voucherID = value;
            }
        }

        /// <summary>
        /// 获取或设置文本
        /// </summary>
        public string Text
        {
            get
            {
                // The cast holds because every assignment to the field stores a string: the
                // constructor's string.Empty, this setter, and GetString in Read. A null set here
                // comes back as null.
                return (string)text;
            }
            set
            {
                text = value;
            }
        }

        /// <summary>
        /// 获取或设置文本字体名称
        /// </summary>
        public string FontName
        {
            get
            {
                // Same cast as Text: the field only ever receives a string or null, so the cast
                // cannot fail.
                return (string)fontName;
            }
            set
            {
                fontName = value;
            }
        }

        /// <summary>
        /// 获取或设置字体大小
        /// </summary>
        public double FontSize
        {
            get
            {
                return fontSize;
            }
            set
            {
                fontSize = value;
            }
        }

        /// <summary>
        /// 获取或设置是否为斜体
        /// </summary>
        public bool FontItalic
        {
            get
            {
                return fontItalic;
            }
            set
            {
                fontItalic = value;
            }
        }

        /// <summary>
        /// 获取或设置是否为粗体
        /// </summary>
        public bool FontBold
        {
            get
            {
                return fontBold;
            }
            set
            {
                fontBold = value;
            }
        }

        /// <summary>
        /// 获取或设置颜色
        /// </summary>
        public string Color
        {
            get
            {
                // Color is stored as a string in both the field and the table, so the same cast
                // applies as for Text and FontName.
                return (string)color;
            }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// 获取或设置方向
        /// </summary>
        public int Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }

        /// <summary>
        /// 获取或设置角度
        /// </summary>
        public double Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }

        /// <summary>
        /// 获取或设置Left的坐标
        /// </summary>
        public double Left
        {
            get
            {
                return left;
            }
            set
            {
                left = value;
            }
        }

        /// <summary>
        /// 获取或设置Top的坐标
        /// </summary>
        public double Top
        {
            get
            {
                return top;
            }
            set
            {
                top = value;
            }
        }

        /// <summary>
        /// 当前文本是是否包含变量标识符
        /// </summary>
        public bool HasWildcard
        {
            // Save stores this as a bool in the row, and Read counts it as true only when the
            // stored value is exactly 1.
            get
            {
                return hasWildcard;
            }
            set
            {
                hasWildcard = value;
            }
        }
        #endregion

        /// <summary>
        /// 将当前对象保存入数据库
        /// </summary>
        /// <returns>成功返回True,失败返回False</returns>
        public bool Save()
        {
            // For a new record the query filters on TextID = -1, so Fill brings in the table's
            // columns and normally no rows. For an existing record Fill brings in the stored row,
            // and the later Rows[0] throws IndexOutOfRangeException if no row has that TextID.
            string sql;

            //判断是否为新建记录
            if (newRecord)
            {
                //新建记录只需获取数据表结构
                sql = "SELECT * FROM Voucher_Texts WHERE TextID = -1";
            }
            else
            {
                //获取当前文本记录
                sql = "SELECT * FROM Voucher_Texts WHERE TextID = " + textID.ToString();
            }

            //创建数据访问对象
            SQLiteCommand myCommand = new SQLiteCommand(App.ConnectionProject);

            //设置数据访问对象执行方法
            myCommand.CommandText = sql;

            //创建数据适配器
            SQLiteDataAdapter da = new SQLiteDataAdapter(myCommand);

            //初始化数据适配器的insertComomand对象
            da.InsertCommand = new SQLiteCommand("INSERT INTO Voucher_Texts(" +
                                                 "TextID,VoucherID,Text,FontName,FontSize,FontItalic,FontBold,Color,Direction,Angle,Left,Top,HasWildcard) " +
                                                 "values(@TextID,@VoucherID,@Text,@FontName,@FontSize,@FontItalic,@FontBold,@Color,@Direction,@Angle,@Left,@Top,@HasWildcard)", App.ConnectionProject);
            
            //设置参数
            da.InsertCommand.Parameters.Add("TextID", DbType.Int32, 4, "TextID");
            // When Update runs, each parameter takes its value from the DataRow column named in
            // its last argument. The name, type and size are set here, so the @ names in the SQL
            // text must match these entries.
            da.InsertCommand.Parameters.Add("VoucherID", DbType.Int32, 4, "VoucherID");
            da.InsertCommand.Parameters.Add("Text", DbType.String, 256, "Text");
            da.InsertCommand.Parameters.Add("FontName", DbType.String, 16, "FontName");
            da.InsertCommand.Parameters.Add("FontSize", DbType.Double, 8, "FontSize");
            da.InsertCommand.Parameters.Add("FontItalic", DbType.Int32, 4, "FontItalic");
            da.InsertCommand.Parameters.Add("FontBold", DbType.Int32, 4, "FontBold");
            da.InsertCommand.Parameters.Add("Color", DbType.String, 16, "Color");
            da.InsertCommand.Parameters.Add("Direction", DbType.Int32, 4, "Direction");
            da.InsertCommand.Parameters.Add("Angle", DbType.Double, 8, "Angle");
            da.InsertCommand.Parameters.Add("Left", DbType.Double, 8, "Left");
            da.InsertCommand.Parameters.Add("Top", DbType.Double, 8, "Top");
            da.InsertCommand.Parameters.Add("HasWildcard", DbType.Int32, 4, "HasWildcard");

            //初始化数据适配器的UpdateCommand对象
            da.UpdateCommand = new SQLiteCommand("UPDATE Voucher_Texts SET TextID = @TextID, VoucherID = @VoucherID, Text = @Text, FontName = @FontName, FontSize = @FontSize, FontItalic = @FontItalic, FontBold = @FontBold," +
                                                 "Color = @Color, Direction = @Direction, Angle = @Angle, Left = @Left, Top = @Top, HasWildcard = @HasWildcard " +
                                                 "WHERE TextID = @TextID", App.ConnectionProject);

            //设置参数
            da.UpdateCommand.Parameters.Add("TextID", DbType.Int32, 4, "TextID");
            // The row's TextID is written only in the new-record branch, so for an existing record
            // @TextID carries the fetched ID. The WHERE clause therefore targets that same row,
            // and setting "TextID = @TextID" leaves the key unchanged.
            da.UpdateCommand.Parameters.Add("VoucherID", DbType.Int32, 4, "VoucherID");
            da.UpdateCommand.Parameters.Add("Text", DbType.String, 256, "Text");
            da.UpdateCommand.Parameters.Add("FontName", DbType.String, 16, "FontName");
            da.UpdateCommand.Parameters.Add("FontSize", DbType.Double, 8, "FontSize");
            da.UpdateCommand.Parameters.Add("FontItalic", DbType.Int32, 4, "FontItalic");
            da.UpdateCommand.Parameters.Add("FontBold", DbType.Int32, 4, "FontBold");
            da.UpdateCommand.Parameters.Add("Color", DbType.String, 16, "Color");
            da.UpdateCommand.Parameters.Add("Direction", DbType.Int32, 4, "Direction");
            da.UpdateCommand.Parameters.Add("Angle", DbType.Double, 8, "Angle");
            da.UpdateCommand.Parameters.Add("Left", DbType.Double, 8, "Left");
            da.UpdateCommand.Parameters.Add("Top", DbType.Double, 8, "Top");
            da.UpdateCommand.Parameters.Add("HasWildcard", DbType.Int32, 4, "HasWildcard");


            //创建数据集对象
            DataSet myDataset = new DataSet("Voucher_Texts");

            //填充数据集
            da.Fill(myDataset);

            //创建数据表对象
            DataTable myTable = myDataset.Tables[0];

            //创建数据行对象
            DataRow myRow;

            //判断新建数据行
            if(newRecord)
            {
                //如果是新建立的数据行

                //新建数据行
                myRow = myTable.NewRow();

                //加入到数据表记录集合中
                myTable.Rows.Add(myRow);

                //设置当前数据行的定位属性
                myRow["TextID"] = textID;
            }
            else
            {
                //如果从数据表中取出来的，则重新初始化数据行为数据表备份的数据行中的第一行记录
                myRow = myTable.Rows[0];
            }

            //更新数据行信息

            myRow["Text"] = text;
            // Writing these fields into a row fetched by Fill changes its state to Modified, so
            // Update runs UpdateCommand on it. A row added through Rows.Add stays in the Added
            // state and runs InsertCommand instead. Example: with newRecord true and textID 5, one
            // row is inserted with TextID 5.
            myRow["VoucherID"] = voucherID;
            myRow["FontName"] = fontName;
            myRow["FontSize"] = fontSize;
            // FontItalic and FontBold are written as bool values, while Read turns them back into
            // true only when the stored number equals 1.
            myRow["FontItalic"] = fontItalic;
            myRow["FontBold"] = fontBold;
            myRow["Color"] = color;
            myRow["Direction"] = direction;
            myRow["Angle"] = angle;
            myRow["Left"] = left;
            myRow["Top"] = top;
            myRow["HasWildcard"] = hasWildcard;

            //将数据保存到数据库
            da.Update(myDataset);

            //返回成功
            return true;
        }

        /// <summary>
        /// 根据单据对象ID获取整单文本信息
        /// </summary>
        /// <param name="intVoucherID">单据对象ID</param>
        public void GetVoucherTexts(int intVoucherID)
        {
            //SQL命令
            string sql;

            //设置SQL语句
            sql = "SELECT TextID,VoucherID,Text,FontName,FontSize,FontItalic,FontBold,Color,Direction,Angle,Left,Top,HasWildcard " +
                  "FROM Voucher_Texts WHERE VoucherID = " + intVoucherID.ToString() + " Order By TextID";

            //创建数据访问对象
            SQLiteCommand myCommand = new SQLiteCommand(App.ConnectionProject);

            //初始化数据访问对象
            myCommand.CommandText = sql;

            //获取数据读取器
            dr = myCommand.ExecuteReader();
        }

        /// <summary>
        /// 读取文本信息
        /// </summary>
        /// <returns>成功返回True,失败返回False</returns>
        public bool Read()
        {
            //检索数据
            if (dr.Read())
            {
                //初始化对象数据

                textID = dr.GetInt32(dr.GetOrdinal("TextID"));
                // Columns are looked up by name through GetOrdinal, so the column order in the
                // SELECT of GetVoucherTexts does not matter. Rows arrive sorted by TextID, and
                // each call overwrites every field of this object. When no row is left, Read
                // returns false and the fields keep the values of the last row read.
                voucherID = dr.GetInt32(dr.GetOrdinal("VoucherID"));
                text = dr.GetString(dr.GetOrdinal("Text"));
                fontName = dr.GetString(dr.GetOrdinal("FontName"));
                fontSize = dr.GetDouble(dr.GetOrdinal("FontSize"));
                // Italic and bold are read with GetInt16, but HasWildcard below is read with
                // GetInt32. In each case only a stored 1 gives true, so a 2, for example, reads as
                // false.
                fontItalic = (dr.GetInt16(dr.GetOrdinal("FontItalic")) == 1);
                fontBold = (dr.GetInt16(dr.GetOrdinal("FontBold")) == 1);
                color = dr.GetString(dr.GetOrdinal("Color"));
                direction = dr.GetInt32(dr.GetOrdinal("Direction"));
                angle = dr.GetDouble(dr.GetOrdinal("Angle"));
                left = dr.GetDouble(dr.GetOrdinal("Left"));
                top = dr.GetDouble(dr.GetOrdinal("Top"));
                hasWildcard = (dr.GetInt32(dr.GetOrdinal("HasWildcard")) == 1);

                //返回成功
                return true;
            }
            else
            {
                //返回失败
                return false;
            }
        }

        /// <summary>
        /// 关闭数据读取器
        /// </summary>
        public void CloseDataReader()
        {
            //判断数据读取器未关闭
            if (!dr.IsClosed)
            {
                //关闭数据读取器
                dr.Close();
            }
        }
        
        /// <summary>
        /// 根据单据ID删除整单文本记录信息
        /// </summary>
        /// <param name="intVoucherID">单据ID</param>
        /// <returns>返回受影响的行数</returns>
        public int DeleteVoucherText(int intVoucherID)
        {
            //SQL语句
            string sql = "Delete From Voucher_Texts Where VoucherID = " + intVoucherID.ToString();
            //创建数据访问对象
            SQLiteCommand myCommand = new SQLiteCommand(App.ConnectionProject);

            //初始化数据访问对象
            myCommand.CommandText = sql;

            //执行SQL返回受影响的行数
            return myCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// 删除所有整单文本记录
        /// </summary>
        /// <returns>返回受影响的行数</returns>
        public int DeleteAll()
        {
            // The statement has no WHERE clause, so it removes the text rows of every voucher.
            // DeleteVoucherText limits the same delete to one VoucherID.
            string sql = "Delete From Voucher_Texts";

            SQLiteCommand myCommand = new SQLiteCommand(App.ConnectionProject);

            myCommand.CommandText = sql;

            // ExecuteNonQuery returns the number of deleted rows, and 0 when the table is already
            // empty.
            return myCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// 类的构造函数
        /// </summary>
        public clsVoucherText()
        {
            //初始化对象成员
            text = string.Empty;
            // The three object-typed fields start as empty strings, so the string getters of a new
            // object return "" rather than null, and Save copies empty strings into the row unless
            // a setter runs first.
            fontName = string.Empty;
            color = string.Empty;
        }
    }
}
