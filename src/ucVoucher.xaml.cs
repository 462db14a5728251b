/*
 * A WPF user control for editing a voucher's name, width and height, and for choosing a prize to
 * preview. DoGetVoucher loads one record into the editors, and DoSaveVoucher writes the editors
 * back to that record. DoGetPrizeID fills PrizeIDList and cmbPrizeID in the same order, so a combo
 * index doubles as a list index for the selection methods. Editor changes and prize selection
 * bubble DataChanged and PrizeChanged to parent elements.
 */
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace EggLottery
{
    /// <summary>
    /// ucVoucher.xaml 的交互逻辑
    /// </summary>
    public partial class ucVoucher : UserControl
    {
        /// <summary>
        /// Bubbling event raised for each editor value change; the new value is not carried in the
        /// arguments.
        /// </summary>
        public static readonly RoutedEvent DataChangedEvent;

        public static readonly RoutedEvent PrizeChangedEvent;

        /// <summary>
        /// Holds the prize entries, indexed in step with cmbPrizeID's items.
        /// </summary>
        private BindingList<PrizeIDData> PrizeIDList;

        static ucVoucher()
        {
            DataChangedEvent = EventManager.RegisterRoutedEvent("DataChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucVoucher));
            PrizeChangedEvent = EventManager.RegisterRoutedEvent("PrizeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucVoucher));
        }

        public ucVoucher()
        {
            PrizeIDList = new BindingList<PrizeIDData>();
            InitializeComponent();
        }

        public event RoutedEventHandler DataChanged
        {
            add
            {
                this.AddHandler(DataChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(DataChangedEvent, value);
            }
        }

        public event RoutedEventHandler PrizeChanged
        {
            add
            {
                this.AddHandler(PrizeChangedEvent, value);
            }
            remove
            {
                this.RemoveHandler(PrizeChangedEvent, value);
            }
        }

        private void DoEditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            this.RaiseEvent(new RoutedEventArgs(DataChangedEvent));
        }

        /// <summary>
        /// Null or zero-length names are rejected, but whitespace-only text passes.
        /// </summary>
        private void txtVoucherName_Validate(object sender, DevExpress.Xpf.Editors.ValidationEventArgs e)
        {
            if (e.Value == null || e.Value.ToString().Length == 0)
            {
                e.IsValid = false;
                e.ErrorContent = "图标名称不能为空!";
            }
        }

        /// <summary>
        /// If no row is read, the editors keep their current values; the reader is closed either
        /// way.
        /// </summary>
        public void DoGetVoucher(int VoucherID)
        {
            clsVoucher Voucher = new clsVoucher();

            Voucher.GetVoucher(VoucherID);

            if (Voucher.Read())
            {
                txtVoucherName.Text = Voucher.VoucherName;
                sptWidth.Value = (decimal)Voucher.VoucherWidth;
                sptHeight.Value = (decimal)Voucher.VoucherHeight;
            }

            Voucher.CloseDataReader();
            Voucher = null;
        }

        public void DoGetPrizeID()
        {
            // Index 0 is a placeholder with PrizeID -1 and an empty name, so real prizes start at
            // index 1; with two prizes, both the list and the combo hold three items.
            PrizeIDList.Add(new PrizeIDData { PrizeID = -1, PrizeIDText = "自定义", PrizeName = "" });

            for (int i = 0; i < MainWindow.PrizeList.Count; i++)
            {
                PrizeIDList.Add(new PrizeIDData { PrizeID = MainWindow.PrizeList[i].PrizeID, PrizeIDText = MainWindow.PrizeList[i].PrizeID.ToString(), PrizeName = MainWindow.PrizeList[i].PrizeName });
            }

            // The combo shows only the text, while the ID and name stay in PrizeIDList for lookup
            // by index.
            for (int i = 0; i < PrizeIDList.Count; i++)
            {
                cmbPrizeID.Items.Add(PrizeIDList[i].PrizeIDText);
            }

            cmbPrizeID.SelectedIndex = 0;
        }

        /// <summary>
        /// Updates only a record that can be read for templateID; if none is read, nothing is
        /// saved.
        /// </summary>
        public void DoSaveVoucher(int templateID)
        {
            clsVoucher Voucher = new clsVoucher();
            Voucher.GetVoucher(templateID);
            if (Voucher.Read())
            {
                Voucher.VoucherName = txtVoucherName.Text;
                Voucher.VoucherWidth = (double)sptWidth.Value;
                Voucher.VoucherHeight = (double)sptHeight.Value;

                Voucher.Save();
            }
            Voucher.CloseDataReader();
            Voucher = null;
        }

        private void cmbPrizeID_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Shows the selected entry's name, which is empty for the placeholder.
            txtPrizeName.Text = PrizeIDList[cmbPrizeID.SelectedIndex].PrizeName;

            RoutedEventArgs args = new RoutedEventArgs(PrizeChangedEvent);
            this.RaiseEvent(args);
        }

        public int DoGetPreviewPrizeID()
        {
            // Returns -1 while the placeholder entry is selected.
            return PrizeIDList[cmbPrizeID.SelectedIndex].PrizeID;
        }

        public string DoGetPreviewPrizeName()
        {
            return PrizeIDList[cmbPrizeID.SelectedIndex].PrizeName;
        }
    }
}
