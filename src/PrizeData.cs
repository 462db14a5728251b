/*
 * Describes one prize as plain stored properties: identifiers, name, ratio, a time, a quota flag,
 * a picture, a voucher selection and sound settings. The only computed member, CanPlay, reads
 * SoundType and SoundFileTitle to decide whether a sound can be played, so both should be set
 * before it is read.
 */
using System;
using System.Windows.Media.Imaging;

namespace EggLottery
{
    public class PrizeData
    {
        private int _PrizeID;
        private string _PrizeName;
        private double _PrizeRatio;
        private DateTime _PresentTime;
        private bool _Quota;
        private BitmapImage _Picture;
        private int _VoucherSelectedIndex;
        private int _VoucherID;
        private int _SoundType;
        private int _SoundIndex;
        private string _SoundFile;
        private string _SoundFileTitle;

        public int PrizeID
        {
            get { return _PrizeID; }
            set { _PrizeID = value; }
        }

        public string PrizeName
        {
            get { return _PrizeName; }
            set { _PrizeName = value; }
        }

        public double PrizeRatio
        {
            get { return _PrizeRatio; }
            set { _PrizeRatio = value; }
        }

        public DateTime PresentTime
        {
            get { return _PresentTime; }
            set { _PresentTime = value; }
        }

        public bool Quota
        {
            get { return _Quota; }
            set { _Quota = value; }
        }

        public BitmapImage Picture
        {
            get { return _Picture; }
            set { _Picture = value; }
        }

        public int VoucherSelectedIndex
        {
            get { return _VoucherSelectedIndex; }
            set { _VoucherSelectedIndex = value; }
        }

        public int VoucherID
        {
            get { return _VoucherID; }
            set { _VoucherID = value; }
        }
        public int SoundType
        {
            get { return _SoundType; }
            set { _SoundType = value; }
        }

        public int SoundIndex
        {
            get { return _SoundIndex; }
            set { _SoundIndex = value; }
        }

        public string SoundFile
        {
            get { return _SoundFile; }
            set { _SoundFile = value; }
        }

        public string SoundFileTitle
        {
            get { return _SoundFileTitle; }
            set { _SoundFileTitle = value; }
        }
        /// <summary>
        /// Leaves every field at its default: IDs and indexes 0, strings and the picture null,
        /// PresentTime DateTime.MinValue and Quota false, so CanPlay starts out false.
        /// </summary>
        public PrizeData()
        { 
        }

        /// <summary>
        /// True for SoundType 1 whatever the file settings are, true for SoundType 2 only when
        /// SoundFileTitle is neither null nor empty, and false for every other type, including the
        /// default 0.
        /// </summary>
        public bool CanPlay
        {
            get
            {
                bool blnCanPlay = false;
                if (SoundType == 1)
                {
                    blnCanPlay = true;
                }
                else if (SoundType == 2)
                {
                    // Only the title is checked, not SoundFile, so a type-2 prize with a title but
                    // a null SoundFile still reports true.
                    if(!string.IsNullOrEmpty(SoundFileTitle))
                    {
                        blnCanPlay = true;
                    }
                    else
                    {
                        blnCanPlay = false;
                    }
                }
                else
                {
                    blnCanPlay = false;
                }
                return blnCanPlay;
            }
        }
    }
}
