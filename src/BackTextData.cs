/*
 * Holds the settings for one text item as plain get/set properties: its content, font, size,
 * style, color, rotation angle, position and a drawn image. Only FontSize checks its input, and
 * the constructor sets it through that check, so a new instance starts at size 1 rather than 0.
 */
using System.Windows.Media;

namespace EggLottery
{
    public class BackTextData
    {
        private int _TextID;
        private string _TextContent;
        /// <summary>
        /// 字體名稱
        /// </summary>
        private string _FontName;

        private double dblFontSize;
        private bool _FontItalic;
        private bool _FontBold;
        private string _TextColor;
        private double _TextAngle;
        private Brush _TextColorBrush;
        public int TextID
        {
            get { return _TextID; }
            set { _TextID = value; }
        }
        public string TextContent
        {
            get { return _TextContent; }
            set { _TextContent = value; }
        }

        public string mFontName
        {
            get { return _FontName; }
            set { _FontName = value; }
        }
        public double FontSize
        {
            get { return dblFontSize; }
            // Clamps to the range 1 through 10000: zero or -5 becomes 1 and 12000 becomes 10000,
            // but a positive fraction such as 0.5 is kept, because only values at or below 0 are
            // raised.
            set
            {
                if (value <= 0)
                    value = 1;
                if (value >= 10000)
                    value = 10000;
                dblFontSize = value;
            }
        }

        public bool FontItalic
        {
            get { return _FontItalic; }
            set { _FontItalic = value; }
        }

        public bool FontBold
        {
            get { return _FontBold; }
            set { _FontBold = value; }
        }

        /// <summary>
        /// The color is stored both as this string and as brushTextColor in separate fields, so
        /// setting one does not change the other.
        /// </summary>
        public string TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; }
        }

        public double TextAngle
        {
            get { return _TextAngle; }
            set { _TextAngle = value; }
        }

        public Brush brushTextColor
        {
            get { return _TextColorBrush; }
            set { _TextColorBrush = value; }
        }

        private double _Left;
        private double _Top;
        private int _TextDirection;
        private DrawingImage _Text;
        public double Left
        {
            get { return _Left; }
            set { _Left = value; }
        }

        public double Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        public int TextDirection
        {
            get { return _TextDirection; }
            set { _TextDirection = value; }
        }

        public DrawingImage Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
       public BackTextData()
        {
            // Goes through the FontSize setter rather than the field, so the clamp applies;
            // otherwise the field would start at 0, below the setter's minimum.
            FontSize = 1;
        }
    }
}
