/*
 * Holds the settings for one egg: position, size, colour, text and font styling, an optional
 * bitmap with its placement, a drawing, two rotation transforms, a stacking order, a storyboard
 * and an enabled flag. Nearly every property stores and returns its field unchanged. Four members
 * do work: EggWidth rounds to a whole number, EggHeight is derived from the width on each read,
 * FontSize clamps its input, and HasPicture tests the bitmap. No call order is needed, because the
 * height is recomputed on every read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EggLottery
{
    /// <summary>
    /// Plain data holder; other code is expected to read these values and build the visuals from
    /// them.
    /// </summary>
    public class EggData
    {
        /// <summary>
        /// Typed as double but only ever holds whole numbers, since the EggWidth setter rounds
        /// before storing.
        /// </summary>
        private double _eggWidth;
        private double dblFontSize;

        /// <summary>
        /// Left and top coordinates are stored as given, with no range checks.
        /// </summary>
        private double _eggLeft;
        private double _eggTop;
        private string _eggColor;
        private string _text;
        private string _fontName;
        private bool _fontItalic;
        private bool _fontBold;
        private string _textColor;
        /// <summary>
        /// Kept separately from the TextColor string; nothing here converts one into the other, so
        /// setting either leaves the other unchanged.
        /// </summary>
        private Brush _brushTextColor;
        private int _textDirection;
        private int _eggID;

        private BitmapImage _picture;
        private double _pictureLeft;
        private double _pictureTop;
        /// <summary>
        /// Stored without any range check, unlike FontSize.
        /// </summary>
        private double _pictureScale;

        private DrawingImage _egg;
        /// <summary>
        /// Transforms and the storyboard are reference types, so the getters return the very
        /// objects that were set, and changes made through them are shared.
        /// </summary>
        private RotateTransform _crazeRotateTransformLeft;
        private RotateTransform _crazeRotateTransformRight;

        private int zIndex;
        private System.Windows.Media.Animation.Storyboard _prizeSB;
        private bool _enabled;

        #region Public Instance Properties
        public int EggID
        {
            get { return _eggID; }
            set { _eggID = value; }
        }
        public double EggLeft
        {
            get { return _eggLeft; }
            set { _eggLeft = value; }
        }
        public double EggTop
        {
            get { return _eggTop; }
            set { _eggTop = value; }
        }
        public double EggWidth
        {
            get { return _eggWidth; }
            // Convert.ToInt32 rounds halves to the even neighbour, so 100.6 is stored as 101 and
            // 2.5 as 2.
            set { _eggWidth = Convert.ToInt32(value); }
        }
        public double EggHeight
        {
            // Computed on every read at 1.3 times the width and rounded again, e.g. width 101
            // gives 131.3, read as 131; it has no setter.
            get { return Convert.ToInt32(_eggWidth * 1.3); }
        }
        public string EggColor
        {
            get { return _eggColor; }
            set { _eggColor = value; }
        }
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        public string mFontName
        {
            get { return _fontName; }
            set { _fontName = value; }
        }
        public double FontSize
        {
            get { return dblFontSize; }
            set
            {
                // Values above 10000 are capped at 10000 and values at or below zero become 1; NaN
                // fails both comparisons and is stored as is.
                if (value > 10000)
                {
                    dblFontSize = 10000;
                    return;
                }
                if (value <= 0)
                {
                    dblFontSize = 1;
                    return;
                }
                dblFontSize = value;
            }
        }
        public bool FontItalic
        {
            get { return _fontItalic; }
            set { _fontItalic = value; }
        }
        public bool FontBold
        {
            get { return _fontBold; }
            set { _fontBold = value; }
        }
        public string TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }
        public Brush brushTextColor
        {
            get { return _brushTextColor; }
            set { _brushTextColor = value; }
        }
        public int TextDirection
        {
            get { return _textDirection; }
            set { _textDirection = value; }
        }

        public BitmapImage Picture
        {
            get { return _picture; }
            set { _picture = value; }
        }
        public double PictureLeft
        {
            get { return _pictureLeft; }
            set { _pictureLeft = value; }
        }
        public double PictureTop
        {
            get { return _pictureTop; }
            set { _pictureTop = value; }
        }
        public double PictureScale
        {
            get { return _pictureScale; }
            set { _pictureScale = value; }
        }
        public bool HasPicture
        {
            get
            {
                // True exactly when a bitmap has been assigned; the position and scale fields are
                // not consulted.
                if (Picture == null)
                    return false;
                else
                    return true;
            }
        }


        public DrawingImage Egg
        {
            get { return _egg; }
            set { _egg = value; }
        }
        public RotateTransform crazeRotateTransformLeft
        {
            get { return _crazeRotateTransformLeft; }
            set { _crazeRotateTransformLeft = value; }
        }
        public RotateTransform crazeRotateTransformRight
        {
            get { return _crazeRotateTransformRight; }
            set { _crazeRotateTransformRight = value; }
        }

        public int ZIndex
        {
            get { return zIndex; }
            set { zIndex = value; }
        }

        public System.Windows.Media.Animation.Storyboard prizeSB
        {
            get { return _prizeSB; }
            set { _prizeSB = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        #endregion



        #region Public Instance Constructors
        /// <summary>
        /// Width and font size start at 1 rather than 0, so EggHeight first reads 1 (1.3 rounded).
        /// Every other field keeps its default: strings and Picture are null, so HasPicture is
        /// false, and Enabled is false.
        /// </summary>
        public EggData()
        {
            this._eggWidth = 1;
            this.dblFontSize = 1;
        }
        #endregion
    }
}
