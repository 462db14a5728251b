/*
 * Holds one project's window, video, music, prize-picture, draw and reset settings in memory, and
 * moves them to and from the Project table through the SQLite connection in App.ConnectionProject.
 * Save loads the rows whose NewRecord is 0 into a DataSet. It then either adds a new row or edits
 * the first loaded row, and lets a SQLiteDataAdapter write the change with its INSERT or UPDATE
 * command; the background picture, music file and video file go in as blobs. Loading must follow
 * an order: GetProject opens a data reader kept in a field, Read copies the next row into the
 * fields and unpacks the blobs (music and video become files in the system temp folder), and
 * CloseDataReader releases the reader. DeleteAll empties the table.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace EggLottery
{
    /// <summary>
    /// Each string and picture property is backed by a field of type object and cast back in its
    /// getter. The setters accept only string or BitmapImage, and Read fills these fields from
    /// GetString or a decoded image, so the casts match what was stored.
    /// </summary>
    class clsProject
    {
        /// <summary>
        /// Decides what Save does. When true, Save appends a row, which goes through the INSERT
        /// command. When false, Save edits the first row the SELECT returned, which goes through
        /// the UPDATE command. Neither Read nor the constructor sets it, so it starts false.
        /// </summary>
        private Boolean newRecord;
        private object projectName;
        private object deleteRecordPassword;
        private double windowLeft;
        private double windowTop;
        private double windowWidth;
        private double windowHeight;
        private Boolean fullScreen;
        private object backColor;
        private object backPicture;
        private double videoLeft;
        private double videoTop;
        private double videoWidth;
        private double videoHeight;
        /// <summary>
        /// Before Save, this holds a full source path that ReadFile opens. After Read, it holds
        /// only the bare file name stored in the row, which DoSaveVideoTempFile appends to the temp
        /// folder path.
        /// </summary>
        private object videoFile;
        /// <summary>
        /// Set only by DoSaveVideoTempFile, to the temp-folder copy that Read writes from the
        /// VideoPath blob.
        /// </summary>
        private object tempVideoFile;
        /// <summary>
        /// Plays the same double role as videoFile: a full source path for Save, and a bare file
        /// name after Read, used by DoSaveMusicFile.
        /// </summary>
        private object backMusicFile;
        private object tempMusicFile;
        private Boolean backMusicLoop;
        private int zadanEffect;
        private int zadanSound;
        private double zadanTransferSpeed;
        private double prizePictureMaxSize;
        private double prizeTransferSpeed;
        private Boolean hidePrizePicture;
        private int prizePictureStayAlign;
        private int drawControlMode;
        private int drawControlTime;
        private object drawControlKey;
        private int cuiziType;
        private object cuiziColor;
        private double cuiziScale;
        private int resetMode;
        private int resetWaitAll;
        private int resetWaitOne;
        private object resetKey;
        /// <summary>
        /// The open reader that GetProject creates and Read and CloseDataReader use. It is null
        /// until GetProject runs, so calling Read or CloseDataReader first throws
        /// NullReferenceException.
        /// </summary>
        private SQLiteDataReader dr;

        public Boolean NewRecord
        {
            get => newRecord;

            set => newRecord = value;
        }

        public string ProjectName
        {
            get => (string)projectName;

            set => projectName = value;
        }

        public string Password
        {
            get => (string)deleteRecordPassword;

            set => deleteRecordPassword = value;
        }
        public double WindowLeft
        {
            get => windowLeft;

            set => windowLeft = value;
        }

        public double WindowTop
        {
            get => windowTop;

            set => windowTop = value;
        }

        public double WindowWidth
        {
            get => windowWidth;

            set => windowWidth = value;
        }

        public double WindowHeight
        {
            get => windowHeight;

            set => windowHeight = value;
        }

        public Boolean FullScreen
        {
            get => fullScreen;

            set => fullScreen = value;
        }

        public string BackColor
        {
            get => (string)backColor;

            set => backColor = value;
        }

        public string VideoFile
        {
            get => (string)videoFile;

            set => videoFile = value;
        }

        public string TempVideoFile
        {
            get => (string)tempVideoFile;

            set => tempVideoFile = value;
        }

        public double VideoLeft
        {
            get => videoLeft;

            set => videoLeft = value;
        }

        public double VideoTop
        {
            get => videoTop;

            set => videoTop = value;
        }

        public double VideoWidth
        {
            get => videoWidth;

            set => videoWidth = value;
        }

        public double VideoHeight
        {
            get => videoHeight;

            set => videoHeight = value;
        }

        public string BackMusicFile
        {
            get => (string)backMusicFile;

            set => backMusicFile = value;
        }

        public string TempMusicFile
        {
            get => (string)tempMusicFile;

            set => tempMusicFile = value;
        }

        public Boolean BackMusicLoop
        {
            get => backMusicLoop;

            set => backMusicLoop = value;
        }

        public int ZadanEffect
        {
            get => zadanEffect;

            set => zadanEffect = value;
        }

        public int ZadanSound
        {
            get => zadanSound;

            set => zadanSound = value;
        }

        public double ZadanTransferSpeed
        {
            get => zadanTransferSpeed;

            set => zadanTransferSpeed = value;
        }

        public double PrizePictureMaxSize
        {
            get => prizePictureMaxSize;

            set => prizePictureMaxSize = value;
        }

        public double PrizeTransferSpeed
        {
            get => prizeTransferSpeed;

            set => prizeTransferSpeed = value;
        }

        public Boolean HidePrizePicture
        {
            get => hidePrizePicture;

            set => hidePrizePicture = value;
        }

        public int PrizePictureStayAlign
        {
            get => prizePictureStayAlign;

            set => prizePictureStayAlign = value;
        }

        public int DrawControlMode
        {
            get => drawControlMode;

            set => drawControlMode = value;
        }

        public int DrawControlTime
        {
            get => drawControlTime;

            set => drawControlTime = value;
        }

        public string DrawControlKey
        {
            get => (string)drawControlKey;

            set => drawControlKey = value;
        }

        public int CuiziType
        {
            get => cuiziType;

            set => cuiziType = value;
        }

        public string CuiziColor
        {
            get => (string)cuiziColor;

            set => cuiziColor = value;
        }

        public double CuiziScale
        {
            get => cuiziScale;

            set => cuiziScale = value;
        }

        public int ResetMode
        {
            get => resetMode;

            set => resetMode = value;
        }

        public int ResetWaitAll
        {
            get => resetWaitAll;

            set => resetWaitAll = value;
        }

        public int ResetWaitOne
        {
            get => resetWaitOne;

            set => resetWaitOne = value;
        }

        public string ResetKey
        {
            get => (string)resetKey;

            set => resetKey = value;
        }
        /// <summary>
        /// Save turns this image into PNG bytes for the BackPicture column, and Read rebuilds it
        /// from those bytes. A null image is written as a NULL blob.
        /// </summary>
        public BitmapImage BackPicture
        {
            get => (BitmapImage)backPicture;

            set => backPicture = value;
        }

        //上传背景图片
        private byte[] BufferFromImage(BitmapImage imageSource)
        {
            // Encodes the image as one PNG frame into an in-memory stream and returns a copy of
            // the stream's bytes. The source image's own format does not matter, because the
            // stored bytes are always PNG.
            MemoryStream stream = new MemoryStream();
            PngBitmapEncoder encoder = new PngBitmapEncoder
            {
                Frames = { BitmapFrame.Create(imageSource)
                }
            };
            encoder.Save(stream);
            return stream.ToArray();
        }

        //下载背景图片
        private BitmapImage ImageFromBuffer(Byte[] buffer)
        {
            // The decoder works out the format from the bytes themselves, so the PNG data that
            // BufferFromImage produced decodes back into a BitmapImage. The stream is not disposed
            // here, and the image keeps it as its StreamSource.
            MemoryStream stream = new MemoryStream(buffer);
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = stream;
            image.EndInit();
            return image;
        }

        //读取文件二进制值
        public static byte[] ReadFile(object filePath)
        {
            byte[] buffer = null;
            // FileShare.ReadWrite lets the file be opened even while another process has it open
            // for reading or writing.
            using (FileStream fileStream = new FileStream((string)filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                try
                {
                    // The file length is cast to int, so the whole file must fit in one array
                    // whose size fits in Int32.
                    int length = (int)fileStream.Length;
                    buffer = new Byte[length];
                    int count;
                    int sum = 0;
                    // Read may return fewer bytes than requested, so the loop keeps reading at
                    // offset sum until the buffer is full or Read returns 0. For example, with a
                    // 10-byte file, reads of 6 and then 4 bytes bring sum to 10, and the next call
                    // asks for 0 bytes and returns 0.
                    while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
                        sum += count;
                }
                finally
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }
            }
            return buffer;
        }

        //下载背景音乐
        private void DoSaveMusicFile(byte[] buffer)
        {
            // GetTempPath ends with a directory separator, so plain concatenation gives a full
            // path. For example, a temp folder of C:\Temp\ plus the stored name song.mp3 gives
            // C:\Temp\song.mp3. Read sets backMusicFile from the row before calling this method,
            // so the name comes from the database.
            tempMusicFile = System.IO.Path.GetTempPath() + backMusicFile;
            // FileMode.Create overwrites a file of the same name left by an earlier Read.
            using (BinaryWriter binWriter = new BinaryWriter(File.Open((string)tempMusicFile, FileMode.Create, FileAccess.ReadWrite,FileShare.ReadWrite)))
            {
                binWriter.Write(buffer);
                binWriter.Close();
                binWriter.Dispose();
            }
        }

        private void DoSaveVideoTempFile(byte[] buffer)
        {
            // Builds the path the same way as DoSaveMusicFile, from the temp folder and the bare
            // video name read from the row. An earlier copy with the same name is overwritten.
            tempVideoFile = System.IO.Path.GetTempPath() + videoFile;
            using (BinaryWriter binWriter = new BinaryWriter(File.Open((string)tempVideoFile, FileMode.Create, FileAccess.ReadWrite,FileShare.ReadWrite)))
            {
                binWriter.Write(buffer);
                binWriter.Close();
                binWriter.Dispose();
            }
        }

        public Boolean Save()
        {
            // Every row this class writes has NewRecord set to 0. The same filter is used here and
            // in GetProject, so saved rows are the ones loaded again. Fill also uses this SELECT
            // to build the table schema.
            String strSQL = "SELECT * FROM Project WHERE NewRecord = 0";
            SQLiteCommand sqlCmd = new SQLiteCommand(App.ConnectionProject);
            sqlCmd.CommandText = strSQL;
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(sqlCmd);
            // The three blob parameters get their values directly, not from source columns. The
            // same three parameter objects are added to both the INSERT and the UPDATE command
            // below.
            SQLiteParameter paramBackPicture = new SQLiteParameter("@BackPicture");
            Byte[] backBuffer = null;
            if (backPicture != null)
                backBuffer = BufferFromImage((BitmapImage)backPicture);
            paramBackPicture.Value = backBuffer;
            byte[] backMusicBuffer = null;
            SQLiteParameter paramBackMusicFile = new SQLiteParameter("@BackMusic");
            // Here backMusicFile must be a readable full path; an empty string leaves the blob
            // null, so the column is written as NULL. A null value, set through the property,
            // would throw at Length.
            if (((string)backMusicFile).Length > 0)
                backMusicBuffer = ReadFile(backMusicFile);
            paramBackMusicFile.Value = backMusicBuffer;
            byte[] videoFileBuffer = null;
            SQLiteParameter paramVideoFile = new SQLiteParameter("@VideoPath");
            // Follows the same rule for the video: a non-empty videoFile is read whole from disk,
            // and an empty one stores NULL in VideoPath.
            if (((string)videoFile).Length > 0)
                videoFileBuffer = ReadFile(videoFile);
            paramVideoFile.Value = videoFileBuffer;
            // NewRecord is written as the literal 0, which keeps the inserted row visible to the
            // NewRecord = 0 filter used when loading.
            adapter.InsertCommand = new SQLiteCommand("INSERT INTO Project (NewRecord,ProjectName,DeleteRecordPassword,WindowLeft,WindowTop,WindowWidth,WindowHeight,FullScreen,BackColor,BackPicture,BackMusicFile,BackMusic,BackMusicLoop,VideoFile,VideoPath,VideoLeft,VideoTop,VideoWidth,VideoHeight,ZadanEffect,ZadanSound,ZadanTransferSpeed,PrizePictureMaxSize,PrizeTransferSpeed,HidePrizePicture,PrizePictureStayAlign,DrawControlMode,DrawControlTime,DrawControlKey,CuiziType,CuiziColor,CuiziScale,ResetMode,ResetWaitAll,ResetWaitOne,ResetKey) VALUES (0,@ProjectName,@DeleteRecordPassword,@WindowLeft,@WindowTop,@WindowWidth,@WindowHeight,@FullScreen,@BackColor,@BackPicture,@BackMusicFile,@BackMusic,@BackMusicLoop,@VideoFile,@VideoPath,@VideoLeft,@VideoTop,@VideoWidth,@VideoHeight,@ZadanEffect,@ZadanSound,@ZadanTransferSpeed,@PrizePictureMaxSize,@PrizeTransferSpeed,@HidePrizePicture,@PrizePictureStayAlign,@DrawControlMode,@DrawControlTime,@DrawControlKey,@CuiziType,@CuiziColor,@CuiziScale,@ResetMode,@ResetWaitAll,@ResetWaitOne,@ResetKey)", App.ConnectionProject);
            // Each Add(name, type, size, sourceColumn) binds the parameter to a DataRow column, so
            // its value is taken from the changed row when adapter.Update runs, not now.
            adapter.InsertCommand.Parameters.Add("@ProjectName", System.Data.DbType.String, 200, "ProjectName");
            adapter.InsertCommand.Parameters.Add("@DeleteRecordPassword", System.Data.DbType.String, 256, "DeleteRecordPassword");
            adapter.InsertCommand.Parameters.Add("@WindowLeft", System.Data.DbType.Int32, 4, "WindowLeft");
            adapter.InsertCommand.Parameters.Add("@WindowTop", System.Data.DbType.Int32, 4, "WindowTop");
            adapter.InsertCommand.Parameters.Add("@WindowWidth", System.Data.DbType.Int32, 4, "WindowWidth");
            adapter.InsertCommand.Parameters.Add("@WindowHeight", System.Data.DbType.Int32, 4, "WindowHeight");
            adapter.InsertCommand.Parameters.Add("@FullScreen", System.Data.DbType.Int32, 4, "FullScreen");
            adapter.InsertCommand.Parameters.Add("@BackColor", System.Data.DbType.String, 16, "BackColor");
            adapter.InsertCommand.Parameters.Add("@BackMusicFile", System.Data.DbType.String, 256, "BackMusicFile");
            adapter.InsertCommand.Parameters.Add("@BackMusicLoop", System.Data.DbType.Int32, 4, "BackMusicLoop");
            adapter.InsertCommand.Parameters.Add("@VideoFile", System.Data.DbType.String, 256, "VideoFile");
            adapter.InsertCommand.Parameters.Add("@VideoLeft", System.Data.DbType.Int32, 4, "VideoLeft");
            adapter.InsertCommand.Parameters.Add("@VideoTop", System.Data.DbType.Int32, 4, "VideoTop");
            adapter.InsertCommand.Parameters.Add("@VideoWidth", System.Data.DbType.Int32, 4, "VideoWidth");
            adapter.InsertCommand.Parameters.Add("@VideoHeight", System.Data.DbType.Int32, 4, "VideoHeight");
            adapter.InsertCommand.Parameters.Add("@ZadanEffect", System.Data.DbType.Int32, 4, "ZadanEffect");
            adapter.InsertCommand.Parameters.Add("@ZadanSound", System.Data.DbType.Int32, 4, "ZadanSound");
            adapter.InsertCommand.Parameters.Add("@ZadanTransferSpeed", System.Data.DbType.Double, 8, "ZadanTransferSpeed");
            adapter.InsertCommand.Parameters.Add("@PrizePictureMaxSize", System.Data.DbType.Double, 8, "PrizePictureMaxSize");
            adapter.InsertCommand.Parameters.Add("@PrizeTransferSpeed", System.Data.DbType.Double, 8, "PrizeTransferSpeed");
            adapter.InsertCommand.Parameters.Add("@HidePrizePicture", System.Data.DbType.Int32, 4, "HidePrizePicture");
            adapter.InsertCommand.Parameters.Add("@PrizePictureStayAlign", System.Data.DbType.Int32, 4, "PrizePictureStayAlign");
            adapter.InsertCommand.Parameters.Add("@DrawControlMode", System.Data.DbType.Int32, 4, "DrawControlMode");
            adapter.InsertCommand.Parameters.Add("@DrawControlTime", System.Data.DbType.Int32, 4, "DrawControlTime");
            adapter.InsertCommand.Parameters.Add("@DrawControlKey", System.Data.DbType.String, 16, "DrawControlKey");
            adapter.InsertCommand.Parameters.Add("@CuiziType", System.Data.DbType.Int32, 4, "CuiziType");
            adapter.InsertCommand.Parameters.Add("@CuiziColor", System.Data.DbType.String, 16, "CuiziColor");
            adapter.InsertCommand.Parameters.Add("@CuiziScale", System.Data.DbType.Double, 8, "CuiziScale");
            adapter.InsertCommand.Parameters.Add("@ResetMode", System.Data.DbType.Int32, 4, "ResetMode");
            adapter.InsertCommand.Parameters.Add("@ResetWaitAll", System.Data.DbType.Int32, 4, "ResetWaitAll");
            adapter.InsertCommand.Parameters.Add("@ResetWaitOne", System.Data.DbType.Int32, 4, "ResetWaitOne");
            adapter.InsertCommand.Parameters.Add("@ResetKey", System.Data.DbType.String, 64, "ResetKey");
            adapter.InsertCommand.Parameters.Add(paramBackPicture);
            adapter.InsertCommand.Parameters.Add(paramBackMusicFile);
            adapter.InsertCommand.Parameters.Add(paramVideoFile);

            // The WHERE clause names no key column. Every row with NewRecord = 0 therefore
            // receives the values of the edited row, not just the row that was loaded first.
            adapter.UpdateCommand = new SQLiteCommand("UPDATE Project SET NewRecord = 0,ProjectName = @ProjectName,DeleteRecordPassword = @DeleteRecordPassword,WindowLeft = @WindowLeft,WindowTop = @WindowTop,WindowWidth = @WindowWidth,WindowHeight = @WindowHeight,FullScreen = @FullScreen,BackColor = @BackColor,BackPicture = @BackPicture,BackMusicFile = @BackMusicFile,BackMusic = @BackMusic,BackMusicLoop = @BackMusicLoop,VideoFile = @VideoFile,VideoPath = @VideoPath,VideoLeft = @VideoLeft,VideoTop = @VideoTop,VideoWidth = @VideoWidth,VideoHeight = @VideoHeight,ZadanEffect = @ZadanEffect,ZadanSound = @ZadanSound,ZadanTransferSpeed = @ZadanTransferSpeed,PrizePictureMaxSize = @PrizePictureMaxSize,PrizeTransferSpeed = @PrizeTransferSpeed,HidePrizePicture = @HidePrizePicture,PrizePictureStayAlign = @PrizePictureStayAlign,DrawControlMode = @DrawControlMode,DrawControlTime = @DrawControlTime,DrawControlKey = @DrawControlKey,CuiziType = @CuiziType,CuiziColor = @CuiziColor,CuiziScale = @CuiziScale,ResetMode = @ResetMode,ResetWaitAll = @ResetWaitAll,ResetWaitOne = @ResetWaitOne,ResetKey = @ResetKey WHERE NewRecord = 0", App.ConnectionProject);
            // The UPDATE command uses the same source-column bindings as the INSERT command above,
            // so both commands read their values from the same DataRow fields.
            adapter.UpdateCommand.Parameters.Add("@ProjectName", System.Data.DbType.String, 200, "ProjectName");
            adapter.UpdateCommand.Parameters.Add("@DeleteRecordPassword", System.Data.DbType.String, 256, "DeleteRecordPassword");
            adapter.UpdateCommand.Parameters.Add("@WindowLeft", System.Data.DbType.Int32, 4, "WindowLeft");
            adapter.UpdateCommand.Parameters.Add("@WindowTop", System.Data.DbType.Int32, 4, "WindowTop");
            adapter.UpdateCommand.Parameters.Add("@WindowWidth", System.Data.DbType.Int32, 4, "WindowWidth");
            adapter.UpdateCommand.Parameters.Add("@WindowHeight", System.Data.DbType.Int32, 4, "WindowHeight");
            adapter.UpdateCommand.Parameters.Add("@FullScreen", System.Data.DbType.Int32, 4, "FullScreen");
            adapter.UpdateCommand.Parameters.Add("@BackColor", System.Data.DbType.String, 16, "BackColor");
            adapter.UpdateCommand.Parameters.Add("@BackMusicFile", System.Data.DbType.String, 256, "BackMusicFile");
            adapter.UpdateCommand.Parameters.Add("@BackMusicLoop", System.Data.DbType.Int32, 4, "BackMusicLoop");
            adapter.UpdateCommand.Parameters.Add("@VideoFile", System.Data.DbType.String, 256, "VideoFile");
            adapter.UpdateCommand.Parameters.Add("@VideoLeft", System.Data.DbType.Int32, 4, "VideoLeft");
            adapter.UpdateCommand.Parameters.Add("@VideoTop", System.Data.DbType.Int32, 4, "VideoTop");
            adapter.UpdateCommand.Parameters.Add("@VideoWidth", System.Data.DbType.Int32, 4, "VideoWidth");
            adapter.UpdateCommand.Parameters.Add("@VideoHeight", System.Data.DbType.Int32, 4, "VideoHeight");
            adapter.UpdateCommand.Parameters.Add("@ZadanEffect", System.Data.DbType.Int32, 4, "ZadanEffect");
            adapter.UpdateCommand.Parameters.Add("@ZadanSound", System.Data.DbType.Int32, 4, "ZadanSound");
            adapter.UpdateCommand.Parameters.Add("@ZadanTransferSpeed", System.Data.DbType.Double, 8, "ZadanTransferSpeed");
            adapter.UpdateCommand.Parameters.Add("@PrizePictureMaxSize", System.Data.DbType.Double, 8, "PrizePictureMaxSize");
            adapter.UpdateCommand.Parameters.Add("@PrizeTransferSpeed", System.Data.DbType.Double, 8, "PrizeTransferSpeed");
            adapter.UpdateCommand.Parameters.Add("@HidePrizePicture", System.Data.DbType.Int32, 4, "HidePrizePicture");
            adapter.UpdateCommand.Parameters.Add("@PrizePictureStayAlign", System.Data.DbType.Int32, 4, "PrizePictureStayAlign");
            adapter.UpdateCommand.Parameters.Add("@DrawControlMode", System.Data.DbType.Int32, 4, "DrawControlMode");
            adapter.UpdateCommand.Parameters.Add("@DrawControlTime", System.Data.DbType.Int32, 4, "DrawControlTime");
            adapter.UpdateCommand.Parameters.Add("@DrawControlKey", System.Data.DbType.String, 16, "DrawControlKey");
            adapter.UpdateCommand.Parameters.Add("@CuiziType", System.Data.DbType.Int32, 4, "CuiziType");
            adapter.UpdateCommand.Parameters.Add("@CuiziColor", System.Data.DbType.String, 16, "CuiziColor");
            adapter.UpdateCommand.Parameters.Add("@CuiziScale", System.Data.DbType.Double, 8, "CuiziScale");
            adapter.UpdateCommand.Parameters.Add("@ResetMode", System.Data.DbType.Int32, 4, "ResetMode");
            adapter.UpdateCommand.Parameters.Add("@ResetWaitAll", System.Data.DbType.Int32, 4, "ResetWaitAll");
            adapter.UpdateCommand.Parameters.Add("@ResetWaitOne", System.Data.DbType.Int32, 4, "ResetWaitOne");
            adapter.UpdateCommand.Parameters.Add("@ResetKey", System.Data.DbType.String, 64, "ResetKey");
            adapter.UpdateCommand.Parameters.Add(paramBackPicture);
            adapter.UpdateCommand.Parameters.Add(paramBackMusicFile);
            adapter.UpdateCommand.Parameters.Add(paramVideoFile);


            DataSet dataSet = new DataSet("Project");
            // Fill copies the SELECT result into one DataTable, whose columns give the row below
            // its named fields.
            adapter.Fill(dataSet);
            DataTable dataTable = dataSet.Tables[0];
            DataRow dr;
            // A row added with NewRow and Rows.Add is in the Added state, so Update runs the
            // INSERT command. A row taken from Rows[0] and then edited is Modified, so Update runs
            // the UPDATE command. If newRecord is false and no row has NewRecord = 0, Rows[0]
            // throws IndexOutOfRangeException.
            if (newRecord)
            {
                dr = dataTable.NewRow();
                dataTable.Rows.Add(dr);
            }
            else
            {
                dr = dataTable.Rows[0];
            }
            dr["ProjectName"] = projectName;
            dr["DeleteRecordPassword"] = deleteRecordPassword;
            dr["WindowLeft"] = windowLeft;
            dr["WindowTop"] = windowTop;
            dr["WindowWidth"] = windowWidth;
            dr["WindowHeight"] = windowHeight;
            // Booleans are stored as 1 or 0, because Read turns these columns back into bool by
            // comparing GetInt32 with 1.
            dr["FullScreen"] = fullScreen ? 1 : 0;
            dr["BackColor"] = backColor;
            // Only the bare name is stored, while the full path was already used above to read the
            // blob. For example, C:\music\song.mp3 is stored as song.mp3, which Read later joins
            // to the temp folder path.
            dr["BackMusicFile"] = DoGetFileName((string)backMusicFile);
            dr["BackMusicLoop"] = backMusicLoop;
            dr["VideoFile"] = DoGetFileName((string)videoFile);
            dr["VideoLeft"] = videoLeft;
            dr["VideoTop"] = videoTop;
            dr["VideoWidth"] = videoWidth;
            dr["VideoHeight"] = videoHeight;
            dr["ZadanEffect"] = zadanEffect;
            dr["ZadanSound"] = zadanSound;
            dr["ZadanTransferSpeed"] = zadanTransferSpeed;
            dr["PrizePictureMaxSize"] = prizePictureMaxSize;
            dr["PrizeTransferSpeed"] = prizeTransferSpeed;
            dr["HidePrizePicture"] = hidePrizePicture ? 1 : 0;
            dr["PrizePictureStayAlign"] = prizePictureStayAlign;
            dr["DrawControlMode"] = drawControlMode;
            dr["DrawControlTime"] = drawControlTime;
            dr["DrawControlKey"] = drawControlKey;
            dr["CuiziType"] = cuiziType;
            dr["CuiziColor"] = cuiziColor;
            dr["CuiziScale"] = cuiziScale;
            dr["ResetMode"] = resetMode;
            dr["ResetWaitAll"] = resetWaitAll;
            dr["ResetWaitOne"] = resetWaitOne;
            dr["ResetKey"] = resetKey;

            // Update sends each changed row through the INSERT or UPDATE command that matches its
            // state. Failures surface as exceptions, so the method returns true whenever it
            // completes.
            adapter.Update(dataSet);
            return true;
        }
        //返回文件名
        private string DoGetFileName(string strPath)
        {
            string fileName;
            int pos;
            fileName = "";
            // Only a backslash counts as a separator. For example, C:\video\clip.mp4 gives pos 8
            // and the result clip.mp4.
            pos = strPath.LastIndexOf("\\");
            // The test requires pos greater than 0, so a path with no backslash, an empty string,
            // or a backslash only at index 0 yields an empty name. For example, clip.mp4 alone
            // gives an empty string.
            if (pos > 0)
            {
                fileName = strPath.Substring(pos + 1);
            }
            return fileName;
        }
        public void GetProject()
        {
            String strSQL = "SELECT * FROM Project WHERE NewRecord = 0";
            SQLiteCommand sqlCmd = new SQLiteCommand(App.ConnectionProject);
            sqlCmd.CommandText = strSQL;
            // The reader stays open in the dr field after this method returns. Read then steps
            // through it, and CloseDataReader must be called to release it.
            dr = sqlCmd.ExecuteReader();
        }
        public Boolean Read(Boolean readVideo = true, Boolean readMusic = true)
        {
            int pos;
            // Advances to the next row. At the end of the rows it returns false and leaves every
            // field unchanged.
            if (!dr.Read())
                return false;
            // Each column is looked up by name through GetOrdinal, so the result does not depend
            // on the column order in the table.
            pos = dr.GetOrdinal("ProjectName");
            projectName = dr.GetString(pos);
            pos = dr.GetOrdinal("DeleteRecordPassword");
            deleteRecordPassword = dr.GetString(pos);
            pos = dr.GetOrdinal("WindowLeft");
            // Window and video positions and sizes are read as Int32 and widened into the double
            // fields.
            windowLeft = dr.GetInt32(pos);
            pos = dr.GetOrdinal("WindowTop");
            windowTop = dr.GetInt32(pos);
            pos = dr.GetOrdinal("WindowWidth");
            windowWidth = dr.GetInt32(pos);
            pos = dr.GetOrdinal("WindowHeight");
            windowHeight = dr.GetInt32(pos);
            pos = dr.GetOrdinal("FullScreen");
            fullScreen = dr.GetInt32(pos) == 1;
            pos = dr.GetOrdinal("BackColor");
            backColor = dr.GetString(pos);
            pos = dr.GetOrdinal("BackMusicFile");
            backMusicFile = dr.GetString(pos);
            pos = dr.GetOrdinal("BackMusicLoop");
            backMusicLoop = dr.GetInt32(pos) == 1;
            pos = dr.GetOrdinal("VideoFile");
            videoFile = dr.GetString(pos);
            pos = dr.GetOrdinal("VideoLeft");
            videoLeft = dr.GetInt32(pos);
            pos = dr.GetOrdinal("VideoTop");
            videoTop = dr.GetInt32(pos);
            pos = dr.GetOrdinal("VideoWidth");
            videoWidth = dr.GetInt32(pos);
            pos = dr.GetOrdinal("VideoHeight");
            videoHeight = dr.GetInt32(pos);
            pos = dr.GetOrdinal("ZadanEffect");
            zadanEffect = dr.GetInt32(pos);
            pos = dr.GetOrdinal("ZadanSound");
            zadanSound = dr.GetInt32(pos);
            pos = dr.GetOrdinal("ZadanTransferSpeed");
            zadanTransferSpeed = dr.GetDouble(pos);
            pos = dr.GetOrdinal("PrizePictureMaxSize");
            prizePictureMaxSize = dr.GetDouble(pos);
            pos = dr.GetOrdinal("PrizeTransferSpeed");
            prizeTransferSpeed = dr.GetDouble(pos);
            pos = dr.GetOrdinal("HidePrizePicture");
            hidePrizePicture = dr.GetInt32(pos) == 1;
            pos = dr.GetOrdinal("PrizePictureStayAlign");
            prizePictureStayAlign = dr.GetInt32(pos);
            pos = dr.GetOrdinal("DrawControlMode");
            drawControlMode = dr.GetInt32(pos);
            pos = dr.GetOrdinal("DrawControlTime");
            drawControlTime = dr.GetInt32(pos);
            pos = dr.GetOrdinal("DrawControlKey");
            drawControlKey = dr.GetString(pos);
            pos = dr.GetOrdinal("CuiziType");
            cuiziType = dr.GetInt32(pos);
            pos = dr.GetOrdinal("CuiziColor");
            cuiziColor = dr.GetString(pos);
            pos = dr.GetOrdinal("CuiziScale");
            cuiziScale = dr.GetDouble(pos);
            pos = dr.GetOrdinal("ResetMode");
            resetMode = dr.GetInt32(pos);
            pos = dr.GetOrdinal("ResetWaitAll");
            resetWaitAll = dr.GetInt32(pos);
            pos = dr.GetOrdinal("ResetWaitOne");
            resetWaitOne = dr.GetInt32(pos);
            pos = dr.GetOrdinal("ResetKey");
            resetKey = dr.GetString(pos);
            // The background picture is always loaded. A NULL blob leaves backPicture as it was,
            // rather than clearing it.
            pos = dr.GetOrdinal("BackPicture");
            if (dr.GetValue(pos) != DBNull.Value)
            {
                byte[] backBuffer = (byte[])dr.GetValue(pos);
                backPicture = ImageFromBuffer(backBuffer);
            }
            // Passing readMusic or readVideo as false skips writing the large temp files. In that
            // case tempMusicFile and tempVideoFile keep whatever value they had before.
            if (readMusic)
            {
                pos = dr.GetOrdinal("BackMusic");
                if (dr.GetValue(pos) != DBNull.Value)
                {
                    byte[] backMusicBuffer = (byte[])dr.GetValue(pos);
                    // This must run after backMusicFile has been read above, because
                    // DoSaveMusicFile names the temp file from that field.
                    DoSaveMusicFile(backMusicBuffer);
                }
            }
            if (readVideo)
            {
                pos = dr.GetOrdinal("VideoPath");
                if (dr.GetValue(pos) != DBNull.Value)
                {
                    byte[] videoBuffer = (byte[])dr.GetValue(pos);
                    // This must run after videoFile has been read above, because
                    // DoSaveVideoTempFile builds the temp file name from it.
                    DoSaveVideoTempFile(videoBuffer);
                }
            }
            return true;
        }
        public void CloseDataReader()
        {
            // The IsClosed check lets this method be called more than once after GetProject
            // without error.
            if (!dr.IsClosed)
                dr.Close();
        }
        public int DeleteAll()
        {
            // Deletes every row in the table, whatever its NewRecord value, and returns the number
            // of rows removed, as reported by ExecuteNonQuery.
            String strSQL = "delete from project";
            SQLiteCommand sqlCmd = new SQLiteCommand(App.ConnectionProject);
            sqlCmd.CommandText = strSQL;
            return sqlCmd.ExecuteNonQuery();
        }
        public clsProject()
        {
            // The file and text fields start as empty strings rather than null, so Save's Length
            // checks and DoGetFileName receive a string. backPicture stays null, so a new project
            // saves a NULL picture blob. The password field gets a fixed default value. Window
            // position, window size and the reset values start at 0, while the video size starts
            // at 640 by 480.
            projectName = String.Empty;
            tempVideoFile = "";
            videoFile = "";
            backColor = "";
            deleteRecordPassword = "961121";
            backMusicFile = "";
            tempMusicFile = "";
            cuiziColor = "";
            backMusicLoop = true;
            videoWidth = 640;
            videoHeight = 480;
            zadanEffect = 1;
            zadanSound = 1;
            zadanTransferSpeed = 1;
            prizePictureMaxSize = 0.8;
            prizeTransferSpeed = 1;
            fullScreen = true;
            prizePictureStayAlign = 1;
            drawControlTime = 5;
            drawControlKey = "Return";
            cuiziType = 1;
            cuiziScale = 1;
            resetKey = "";
        }
    }
}
