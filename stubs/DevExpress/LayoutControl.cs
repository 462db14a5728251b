// Stand-in for DevExpress WPF, written from this project's calls: a layout item holding one element.
using System.Windows.Controls;

namespace DevExpress.Xpf.LayoutControl
{
    public class LayoutItem : ContentControl
    {
    }
}
