using System.Windows.Media.Imaging;

namespace EggLottery
{
    // A text of a voucher, as the designer's grid and the voucher printing hold it.
    public class VoucherTextData
    {
        public int TextID { get; set; }
        public string Text { get; set; }
        public string FontName { get; set; }
        public double FontSize { get; set; }
        public bool FontItalic { get; set; }
        public bool FontBold { get; set; }
        public string Color { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Angle { get; set; }
        public int Direction { get; set; }
        public string DirectionText { get; set; }
        public bool HasWildcard { get; set; }
    }

    // A picture of a voucher; sizes and positions in millimetres.
    public class VoucherPictureData
    {
        public int PictureID { get; set; }
        public BitmapImage Picture { get; set; }
        public string PictureFileName { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
    }

    internal static class ModuleSetting
    {
        public const string VoucherPictureExt = ".png";
        public const string VoucherPictureFileFilter = "Pictures|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
    }

    // What the mouse moves or rotates on the canvas, and about which axis.
    public enum AxisMode
    {
        None,
        Move,
        Rotate
    }

    public enum DestObj
    {
        None,
        Egg,
        Text
    }
}
