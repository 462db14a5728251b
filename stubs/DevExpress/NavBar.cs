// Stand-in for DevExpress WPF, written from this project's calls: the navigation bar as list boxes, one a group.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.NavBar
{
    public class NavBarItemSelectingEventArgs : CancelEventArgs
    {
    }

    public class NavBarItemSelectedEventArgs : RoutedEventArgs
    {
    }

    public delegate void NavBarItemSelectingEventHandler(object sender, NavBarItemSelectingEventArgs e);

    public delegate void NavBarItemSelectedEventHandler(object sender, NavBarItemSelectedEventArgs e);

    // An item: its picture beside its content.
    public class NavBarItem : ListBoxItem
    {
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(NavBarItem));

        public NavBarItem()
        {
            FrameworkElementFactory row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(Image));
            image.SetValue(Image.SourceProperty, new TemplateBindingExtension(ImageSourceProperty));
            image.SetValue(FrameworkElement.MaxHeightProperty, 32.0);
            row.AppendChild(image);
            row.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.PaddingProperty, new Thickness(4));
            border.AppendChild(row);
            Template = new ControlTemplate(typeof(NavBarItem)) { VisualTree = border };
            Selected += delegate { Background = SystemColors.HighlightBrush; };
            Unselected += delegate { Background = Brushes.Transparent; };
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
    }

    // A click or a key that selects another item, and an index set from code, raise ItemSelecting first.
    public class NavBarGroup : ListBox
    {
        public NavBarGroup()
        {
            PreviewMouseLeftButtonDown += (sender, e) =>
            {
                ListBoxItem item = ContainerFromElement(this, e.OriginalSource as DependencyObject) as ListBoxItem;
                if (item != null && !item.IsSelected)
                    RaiseSelecting();
            };
            PreviewKeyDown += (sender, e) =>
            {
                bool up = e.Key == Key.Up || e.Key == Key.Home || e.Key == Key.PageUp;
                if ((up || e.Key == Key.Down || e.Key == Key.End || e.Key == Key.PageDown) && Items.Count > 0 && SelectedIndex != (up ? 0 : Items.Count - 1))
                    RaiseSelecting();
            };
        }

        internal NavBarControl NavBar { get; set; }

        public int SelectedItemIndex
        {
            get { return SelectedIndex; }
            set
            {
                if (value != SelectedIndex)
                    RaiseSelecting();
                SelectedIndex = value;
            }
        }

        private void RaiseSelecting()
        {
            NavigationPaneView view = NavBar == null ? null : NavBar.View as NavigationPaneView;
            if (view != null)
                view.RaiseSelecting();
        }
    }

    public class NavBarViewBase : DependencyObject
    {
    }

    // Raises ItemSelecting before (see NavBarGroup) and ItemSelected after the selection in a group changes.
    public class NavigationPaneView : NavBarViewBase
    {
        public event NavBarItemSelectingEventHandler ItemSelecting;

        public event NavBarItemSelectedEventHandler ItemSelected;

        internal void RaiseSelecting()
        {
            if (ItemSelecting != null)
                ItemSelecting(this, new NavBarItemSelectingEventArgs());
        }

        internal void RaiseSelected()
        {
            if (ItemSelected != null)
                ItemSelected(this, new NavBarItemSelectedEventArgs());
        }
    }

    [ContentProperty("Groups")]
    public class NavBarControl : ContentControl
    {
        private readonly StackPanel panel = new StackPanel();

        public NavBarControl()
        {
            Groups = new ObservableCollection<NavBarGroup>();
            Groups.CollectionChanged += delegate
            {
                panel.Children.Clear();
                foreach (NavBarGroup group in Groups)
                {
                    group.NavBar = this;
                    group.SelectionChanged -= OnGroupSelectionChanged;
                    group.SelectionChanged += OnGroupSelectionChanged;
                    panel.Children.Add(group);
                }
            };
            Content = panel;
        }

        public ObservableCollection<NavBarGroup> Groups { get; }

        public NavBarViewBase View { get; set; }

        private void OnGroupSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationPaneView view = View as NavigationPaneView;
            if (view == null || e.OriginalSource != sender)
                return;
            view.RaiseSelected();
        }
    }
}
