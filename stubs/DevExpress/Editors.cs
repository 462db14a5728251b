// Stand-in for DevExpress WPF, written from this project's calls: the editors, each on the standard WPF control that fits.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class ValidationEventArgs : RoutedEventArgs
    {
        public ValidationEventArgs(object value)
        {
            Value = value;
            IsValid = true;
        }

        public object Value { get; private set; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
    }

    // An editor: one standard control (EditCore) whose value is EditValue.
    public abstract class BaseEdit : Decorator
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        // True while the editor shows a value in its control or takes one from it.
        private bool updating;

        // Above 0 while a change comes from the user or from code through the editor's own properties:
        // only those raise the change events, a value that a binding brings does not.
        private int raising;

        protected BaseEdit(Control editCore)
        {
            EditCore = editCore;
            Child = editCore;
            editCore.PreviewLostKeyboardFocus += OnCoreLostFocus;
        }

        internal Control EditCore { get; private set; }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { Change(true, () => SetValue(EditValueProperty, value)); }
        }

        protected bool Updating
        {
            get { return updating; }
        }

        // Before the editor is initialized (while its markup is read) no change event is raised.
        protected bool RaisesEvents
        {
            get { return raising > 0 && IsInitialized; }
        }

        public event EditValueChangedEventHandler EditValueChanged;

        public event Validation.ValidateEventHandler Validate;

        public new bool Focus()
        {
            return EditCore.Focus();
        }

        protected void Change(bool raise, Action change)
        {
            if (raise)
                raising++;
            try
            {
                change();
            }
            finally
            {
                if (raise)
                    raising--;
            }
        }

        // Called when the user changed the value in the control.
        protected void SetValueFromCore(object value)
        {
            if (!updating)
                Change(true, () => TakeValue(value));
        }

        // Shows a value in the control; what the control reports meanwhile is not the user's input.
        protected void Show(Action show)
        {
            bool wasUpdating = updating;
            updating = true;
            try
            {
                show();
            }
            finally
            {
                updating = wasUpdating;
            }
        }

        // Takes a value that the control shows, without showing it again.
        protected void TakeValue(object value)
        {
            Show(() => SetCurrentValue(EditValueProperty, value));
        }

        // Shows a value that the code or a binding set.
        protected abstract void ShowValue(object value);

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BaseEdit edit = (BaseEdit)d;
            if (!edit.updating)
                edit.Show(() => edit.ShowValue(e.NewValue));
            if (!edit.RaisesEvents)
                return;
            // The bound field gets the value before the handlers read it.
            BindingExpression binding = edit.GetBindingExpression(EditValueProperty);
            if (binding != null && binding.ParentBinding.Mode != BindingMode.OneWay && binding.ParentBinding.Mode != BindingMode.OneTime)
                binding.UpdateSource();
            if (edit.EditValueChanged != null)
                edit.EditValueChanged(edit, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }

        private void OnCoreLostFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (Validate == null)
                return;
            ValidationEventArgs args = new ValidationEventArgs(EditValue);
            Validate(this, args);
            EditCore.ToolTip = args.IsValid ? null : args.ErrorContent;
            EditCore.BorderBrush = args.IsValid ? SystemColors.ControlDarkBrush : Brushes.Red;
            e.Handled = !args.IsValid;
        }
    }

    public abstract class TextEditBase : BaseEdit
    {
        protected TextEditBase(Control editCore) : base(editCore)
        {
        }

        public abstract string Text { get; set; }
    }

    public class TextEdit : TextEditBase
    {
        public TextEdit() : base(new TextBox())
        {
            Box.TextChanged += delegate { SetValueFromCore(ParseText(Box.Text)); };
        }

        internal TextBox Box
        {
            get { return (TextBox)EditCore; }
        }

        public override string Text
        {
            get { return Box.Text; }
            set { Box.Text = value; }
        }

        public bool IsReadOnly
        {
            get { return Box.IsReadOnly; }
            set { Box.IsReadOnly = value; }
        }

        public string Mask { get; set; }

        public bool MaskUseAsDisplayFormat { get; set; }

        protected virtual object ParseText(string text)
        {
            return text;
        }

        protected virtual string FormatValue(object value)
        {
            return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected override void ShowValue(object value)
        {
            Box.Text = FormatValue(value);
        }
    }

    public class ButtonEdit : TextEdit
    {
        public ButtonEdit()
        {
            Button button = new Button { Content = "...", Width = 24 };
            button.Click += delegate
            {
                if (DefaultButtonClick != null)
                    DefaultButtonClick(this, new RoutedEventArgs());
            };
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(button, Dock.Right);
            Child = null;
            panel.Children.Add(button);
            panel.Children.Add(Box);
            Child = panel;
        }

        public event RoutedEventHandler DefaultButtonClick;
    }

    public class PasswordBoxEdit : TextEditBase
    {
        public PasswordBoxEdit() : base(new PasswordBox())
        {
            ((PasswordBox)EditCore).PasswordChanged += delegate { SetValueFromCore(Text); };
        }

        public override string Text
        {
            get { return ((PasswordBox)EditCore).Password; }
            set { ((PasswordBox)EditCore).Password = value; }
        }

        protected override void ShowValue(object value)
        {
            Text = value == null ? "" : value.ToString();
        }
    }

    // A number in a text box, stepped with the arrow keys and the mouse wheel.
    public class SpinEdit : TextEdit
    {
        public SpinEdit()
        {
            MinValue = decimal.MinValue;
            MaxValue = decimal.MaxValue;
            IsFloatValue = true;
            Box.PreviewKeyDown += (sender, e) =>
            {
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    Value += e.Key == Key.Up ? 1 : -1;
                    e.Handled = true;
                }
            };
            // The wheel steps the value only while the editor has the keyboard focus; else it scrolls.
            Box.MouseWheel += (sender, e) =>
            {
                if (!Box.IsKeyboardFocusWithin)
                    return;
                Value += e.Delta > 0 ? 1 : -1;
                e.Handled = true;
            };
        }

        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }

        public bool IsFloatValue { get; set; }

        public decimal Value
        {
            get { return EditValue == null ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); }
            set { EditValue = Typed(Math.Min(MaxValue, Math.Max(MinValue, value))); }
        }

        // As DevExpress does, a value keeps the type of the one the editor holds: a double stays a double.
        private object Typed(decimal value)
        {
            return EditValue is double ? (object)(double)value : value;
        }

        protected override object ParseText(string text)
        {
            decimal value;
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                return EditValue;
            return Typed(Math.Min(MaxValue, Math.Max(MinValue, IsFloatValue ? value : Math.Round(value))));
        }
    }

    public class DateEdit : TextEdit
    {
        protected override object ParseText(string text)
        {
            DateTime value;
            return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value) ? value : EditValue;
        }

        protected override string FormatValue(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString(Mask ?? "d", CultureInfo.CurrentCulture) : "";
        }
    }

    public abstract class RangeBaseEdit : BaseEdit
    {
        protected RangeBaseEdit(RangeBase editCore) : base(editCore)
        {
            editCore.ValueChanged += delegate { SetValueFromCore(editCore.Value); };
        }

        private RangeBase Range
        {
            get { return (RangeBase)EditCore; }
        }

        public double Minimum
        {
            get { return Range.Minimum; }
            set { Range.Minimum = value; }
        }

        public double Maximum
        {
            get { return Range.Maximum; }
            set { Range.Maximum = value; }
        }

        public double Value
        {
            get { return Range.Value; }
            set { EditValue = value; }
        }

        protected override void ShowValue(object value)
        {
            Range.Value = value == null ? Range.Minimum : Convert.ToDouble(value, CultureInfo.CurrentCulture);
        }
    }

    public class TrackBarEdit : RangeBaseEdit
    {
        public TrackBarEdit() : base(new Slider { IsSnapToTickEnabled = false })
        {
        }

        public Orientation Orientation
        {
            get { return ((Slider)EditCore).Orientation; }
            set { ((Slider)EditCore).Orientation = value; }
        }
    }

    public class CheckEdit : BaseEdit
    {
        public CheckEdit() : base(new CheckBox())
        {
            Box.Checked += delegate { SetValueFromCore(Box.IsChecked); };
            Box.Unchecked += delegate { SetValueFromCore(Box.IsChecked); };
        }

        private CheckBox Box
        {
            get { return (CheckBox)EditCore; }
        }

        public object Content
        {
            get { return Box.Content; }
            set { Box.Content = value; }
        }

        public bool? IsChecked
        {
            get { return EditValue == null ? false : EditValue as bool?; }
            set { EditValue = value; }
        }

        protected override void ShowValue(object value)
        {
            Box.IsChecked = value as bool?;
        }
    }

    public abstract class LookUpEditBase : TextEditBase
    {
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(LookUpEditBase),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((LookUpEditBase)d).ShowSelectedIndex()));

        // True while the editor selects the item of a new EditValue.
        private bool showingEditValue;

        protected LookUpEditBase(Selector editCore) : base(editCore)
        {
            // The index (and its binding) first, then the value, so the handlers read the new index.
            editCore.SelectionChanged += (sender, e) => Change(!Updating, delegate
            {
                SetCurrentValue(SelectedIndexProperty, editCore.SelectedIndex);
                if (!showingEditValue && editCore.SelectedIndex >= 0)
                    TakeValue(editCore.SelectedItem);
                if (SelectedIndexChanged != null && RaisesEvents)
                    SelectedIndexChanged(this, new RoutedEventArgs());
            });
            // An index set before the items came is applied when they come.
            ((System.Collections.Specialized.INotifyCollectionChanged)editCore.Items).CollectionChanged += delegate { ShowSelectedIndex(); };
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { Change(true, () => SetValue(SelectedIndexProperty, value)); }
        }

        private void ShowSelectedIndex()
        {
            Selector selector = (Selector)EditCore;
            if (SelectedIndex < selector.Items.Count && selector.SelectedIndex != SelectedIndex)
                Show(() => selector.SelectedIndex = SelectedIndex);
        }

        protected void ShowEditValue(Action show)
        {
            showingEditValue = true;
            try
            {
                show();
            }
            finally
            {
                showingEditValue = false;
            }
        }

        public event RoutedEventHandler SelectedIndexChanged;
    }

    public class ComboBoxEdit : LookUpEditBase
    {
        public ComboBoxEdit() : base(new ComboBox { IsEditable = true })
        {
            Combo.AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(delegate
            {
                if (Combo.IsEditable && Combo.SelectedIndex < 0 && Combo.Text != Convert.ToString(EditValue, CultureInfo.CurrentCulture))
                    SetValueFromCore(Combo.Text);
            }));
        }

        private ComboBox Combo
        {
            get { return (ComboBox)EditCore; }
        }

        public ItemCollection Items
        {
            get { return Combo.Items; }
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get { return Combo.ItemsSource; }
            set { Combo.ItemsSource = value; }
        }

        public bool IsTextEditable
        {
            get { return Combo.IsEditable; }
            set { Combo.IsEditable = value; }
        }

        // The selected item, also while the selection changes (the combo box updates its text after).
        public override string Text
        {
            get { return Combo.SelectedIndex >= 0 ? Convert.ToString(Combo.SelectedItem, CultureInfo.CurrentCulture) : Combo.Text; }
            set { Combo.Text = value; }
        }

        protected override void ShowValue(object value)
        {
            int index = value == null ? -1 : Items.IndexOf(value);
            if (index < 0 && value != null)
                index = Items.Cast<object>().ToList().FindIndex(item => Convert.ToString(item) == Convert.ToString(value));
            ShowEditValue(() => Combo.SelectedIndex = index);
            if (index < 0 && Combo.IsEditable)
                Combo.Text = value == null ? "" : value.ToString();
        }
    }

    public class FontEdit : ComboBoxEdit
    {
        public FontEdit()
        {
            foreach (FontFamily family in Fonts.SystemFontFamilies.OrderBy(f => f.Source))
                Items.Add(family.Source);
        }
    }

    // A colour swatch; a click opens the colour dialog.
    public class PopupColorEdit : BaseEdit
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(PopupColorEdit),
            new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnColorChanged));

        public PopupColorEdit() : base(new Button { MinWidth = 40, MinHeight = 20 })
        {
            ((Button)EditCore).Background = new SolidColorBrush(Color);
            ((Button)EditCore).Click += delegate
            {
                using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
                {
                    dialog.Color = System.Drawing.Color.FromArgb(Color.A, Color.R, Color.G, Color.B);
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        Change(true, () => SetCurrentValue(ColorProperty, Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B)));
                }
            };
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { Change(true, () => SetValue(ColorProperty, value)); }
        }

        public event RoutedEventHandler ColorChanged;

        protected override void ShowValue(object value)
        {
            if (value is Color)
                SetCurrentValue(ColorProperty, value);
        }

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PopupColorEdit edit = (PopupColorEdit)d;
            ((Button)edit.EditCore).Background = new SolidColorBrush((Color)e.NewValue);
            if (!edit.Updating)
                edit.TakeValue(e.NewValue);
            if (edit.ColorChanged != null && edit.RaisesEvents)
                edit.ColorChanged(edit, new RoutedEventArgs());
        }
    }

    public enum EditorStringId
    {
        DateEditBoxNull,
        DateEditButtonClose,
        DateEditButtonToday,
        DateEditDateBoxFormat,
        BarManager_CaptionBarButton,
        BarManager_CaptionBarPopup,
        BarManager_CaptionPopupMenu,
        BarManager_CaptionMainMenu,
        BarManager_CaptionReportRibbonMenu,
        BarManager_CaptionRibbonMenu,
        BarManager_CaptionTabbedMdiMenu,
        BarManager_CaptionToolbar,
        BarManager_CaptionStatusBar
    }

    // The texts of the editors; a program installs its own through Active.
    public class EditorLocalizer
    {
        public static EditorLocalizer Active { get; set; }

        public virtual string GetLocalizedString(EditorStringId id)
        {
            return id.ToString();
        }
    }
}

namespace DevExpress.Xpf.Editors.Validation
{
    public delegate void ValidateEventHandler(object sender, ValidationEventArgs e);
}

namespace DevExpress.Xpf.Editors.Settings
{
    // Describes an editor that a bar item or a grid column creates.
    public abstract class BaseEditSettings : DependencyObject
    {
        internal virtual BaseEdit CreateEditor()
        {
            return new TextEdit();
        }
    }

    public class TrackBarEditSettings : BaseEditSettings
    {
        public TrackBarEditSettings()
        {
            Maximum = 100;
        }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        internal override BaseEdit CreateEditor()
        {
            return new TrackBarEdit { Minimum = Minimum, Maximum = Maximum };
        }
    }

    public class ComboBoxEditSettings : BaseEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable), typeof(ComboBoxEditSettings));

        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
    }
}
