/*
 * Stores one prize's settings and running state as plain get/set properties with no logic of their
 * own. No setter checks, converts or derives a value, so any rule linking the properties is left
 * to the code that uses them.
 */
namespace EggLottery
{
    /// <summary>
    /// 奖品记录
    /// </summary>
    public class Prize
    {
        private int prize_id;
        /// <summary>
        /// 奖品ID
        /// </summary>
        public int PrizeID
        {
            get { return prize_id; }
            set { prize_id = value; }
        }

        private string prize_name;
        /// <summary>
        /// 奖品名称
        /// </summary>
        public string PrizeName
        {
            get { return prize_name; }
            set { prize_name = value; }
        }

        /// <summary>
        /// Accepts any double, including negatives or values above 1, because nothing here limits
        /// its range.
        /// </summary>
        private double prize_ratio;
        /// <summary>
        /// 奖品出现比率
        /// </summary>
        public double PrizeRatio
        {
            get { return prize_ratio; }
            set { prize_ratio = value; }
        }

        /// <summary>
        /// A new Prize starts with this false, the default for a bool field, until a caller sets
        /// it.
        /// </summary>
        private bool quota;
        /// <summary>
        /// 是否有配额
        /// </summary>
        public bool Quota
        {
            get { return quota; }
            set { quota = value; }
        }

        /// <summary>
        /// Holds DateTime.MinValue until first assigned; nothing here updates it when PresentCount
        /// changes.
        /// </summary>
        private System.DateTime present_time;
        /// <summary>
        /// 该奖品本次派发时间
        /// </summary>
        public System.DateTime PresentTime
        {
            get { return present_time; }
            set { present_time = value; }
        }

        /// <summary>
        /// Starts at 0 and changes only when a caller sets it, so counting each hand-out is the
        /// caller's job.
        /// </summary>
        private int present_count;
        /// <summary>
        /// 当前派发数量
        /// </summary>
        public int PresentCount
        {
            get { return present_count; }
            set { present_count = value; }
        }
        /// <summary>
        /// Kept apart from prize_ratio: setting PrizeRatio leaves this value alone and the reverse
        /// holds too, so a ratio of 0.25 reads back as 25 here only if a caller also stores 25.
        /// </summary>
        private double _prize_ratio_percent;
        /// <summary>
        /// 奖品出现比率(百分比)
        /// </summary>
        public double PrizeRatioPercent
        {
            get { return _prize_ratio_percent; }
            set { _prize_ratio_percent = value; }
        }

        /// <summary>
        /// Stays null until an image is assigned, so code that draws the prize has to allow for a
        /// missing picture.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage _Picture;
        public System.Windows.Media.Imaging.BitmapImage Picture
        {
            get { return _Picture; }
            set { _Picture = value; }
        }

        private double _PictureWidth;
        public double PictureWidth
        {
            get { return _PictureWidth; }
            set { _PictureWidth = value; }
        }

        /// <summary>
        /// Independent of _PictureWidth; nothing here keeps the width at or below this maximum.
        /// </summary>
        private double _PictureWidthMax;
        public double PictureWidthMax
        {
            get { return _PictureWidthMax; }
            set { _PictureWidthMax = value; }
        }

        private int _TransferEffect;
        /// <summary>
        /// 转换效果
        /// </summary>
        public int TransferEffect
        {
            get { return _TransferEffect; }
            set { _TransferEffect = value; }
        }

        private double _TransferSpeed;
        /// <summary>
        /// 转换速度
        /// </summary>
        public double TransferSpeed
        {
            get { return _TransferSpeed; }
            set { _TransferSpeed = value; }
        }

        private int _DelayAfterMaxize;
        /// <summary>
        /// 放大后延时时间
        /// </summary>
        public int DelayAfterMaxize
        {
            get { return _DelayAfterMaxize; }
            set { _DelayAfterMaxize = value; }
        }

        /// <summary>
        /// Holds 0 until assigned, the default for an int field.
        /// </summary>
        private int _VoucherID;
        /// <summary>
        /// 凭条模板ID
        /// </summary>
        public int VoucherID
        {
            get { return _VoucherID; }
            set { _VoucherID = value; }
        }


    }
}
