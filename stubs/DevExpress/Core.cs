// Stand-in for DevExpress WPF, written from this project's calls: message box and tab control.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(text, caption, button, icon);
        }
    }

    public class TabControlSelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);

    public class DXTabControl : TabControl
    {
        private int lastIndex = -1;

        public new event TabControlSelectionChangedEventHandler SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (e.OriginalSource != this || SelectedIndex == lastIndex)
                return;
            lastIndex = SelectedIndex;
            if (SelectionChanged != null)
                SelectionChanged(this, new TabControlSelectionChangedEventArgs());
        }
    }

    public class DXTabItem : TabItem
    {
    }
}
