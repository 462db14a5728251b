/*
 * Lets the user edit a list of timed prizes in a grid and save it back to storage. On load, the
 * list is filled from stored records when a project file is set, and a list of selectable prize
 * numbers 1 to N is built from MainWindow's prize list. Add, delete and cell edits change only the
 * shared static list. OK deletes every stored record and saves the list again, numbering rows from
 * 1, while Cancel just closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace EggLottery
{
    /// <summary>
    /// Interaction logic for frmAdvancedPrize.xaml
    /// </summary>
    public partial class frmAdvancedPrize : Window
    {
        /// <summary>
        /// Static, so the list and any unsaved edits outlive the window; it is cleared only when
        /// DoGetAdvPrizes reloads it.
        /// </summary>
        public static BindingList<AdvancedPrizeData> AdvPrizeList = new BindingList<AdvancedPrizeData>();
        /// <summary>
        /// Rebuilt on each load; for example, three entries in MainWindow.PrizeList give 1, 2, 3.
        /// </summary>
        public static BindingList<int> PrizeIDList = new BindingList<int>();

        public frmAdvancedPrize()
        {
            InitializeComponent();
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            clsAdvancedPrize clsAdvancedPrize = new clsAdvancedPrize();

            int i;
            // Clearing storage first makes the saved set match the list exactly, so rows deleted
            // in the grid leave no old record behind.
            clsAdvancedPrize.DeleteAll();

            for (i = 0; i < AdvPrizeList.Count; i++)
            {
                clsAdvancedPrize advancedPrize = new clsAdvancedPrize();

                advancedPrize.NewRecord = true;

                // Stored IDs come from list position, so they always run 1 to Count whatever the
                // rows held.
                advancedPrize.AdvPrizeID = i + 1;
                advancedPrize.PrizeID = AdvPrizeList[i].PrizeID;
                advancedPrize.PresentTime = AdvPrizeList[i].PresentTime;
                // Finished is stored as status 1 and anything else as 0, matching the reverse
                // mapping in DoGetAdvPrizes.
                advancedPrize.Status = (AdvPrizeList[i].Finished ? 1 : 0);

                advancedPrize.Save();
            }

            Close();
        }

        public void DoGetAdvPrizes()
        {
            AdvPrizeList.Clear();

            clsAdvancedPrize clsAdvancedPrize = new clsAdvancedPrize();

            clsAdvancedPrize.GetAdvPrizes();

            while (clsAdvancedPrize.Read())
            {
                AdvPrizeList.Add(new AdvancedPrizeData()
                {
                    AdvPrizeID = clsAdvancedPrize.AdvPrizeID,
                    PrizeID = clsAdvancedPrize.PrizeID,
                    PrizeName = MainWindow.DoGetPrizeName(clsAdvancedPrize.PrizeID),
                    PresentTime = clsAdvancedPrize.PresentTime,
                    Finished = (clsAdvancedPrize.Status == 1 ? true : false),
                    StatusText = (clsAdvancedPrize.Status == 1 ? "完成" : "未完成")
                });
            }

            clsAdvancedPrize.CloseDataReader();

            gridAdvPrize.ItemsSource = AdvPrizeList;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            int i;

            // With no project file path, nothing is read from storage and the static list keeps
            // its earlier contents.
            if ((App.ProjectFile).Length > 0)
            {
                DoGetAdvPrizes();
            }

            PrizeIDList.Clear();

            for (i = 0; i < MainWindow.PrizeList.Count; i++)
            {
                PrizeIDList.Add(i + 1);
            }
        }

        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            // Count + 1 keeps IDs consecutive while they run 1 to Count; with four rows, the new
            // one gets 5.
            AdvPrizeList.Add(new AdvancedPrizeData()
            {
                AdvPrizeID = AdvPrizeList.Count + 1,
                PrizeID = 1,
                PrizeName = MainWindow.DoGetPrizeName(1),
                PresentTime = System.DateTime.Now,
                StatusText = "未完成"
            });
        }

        private void tvAdvPrize_CellValueChanging(object sender, DevExpress.Xpf.Grid.CellValueChangedEventArgs e)
        {
            int iprizeid;

            if (e.Column.Name == "colPrizeID")
            {
                // The cast expects the prize-number cell to hold an int.
                iprizeid = (int)e.Value;

                // The row handle is used as the index into AdvPrizeList, and the name is looked up
                // from the new prize number.
                AdvPrizeList[e.RowHandle].PrizeName = MainWindow.DoGetPrizeName(iprizeid);
                AdvPrizeList[e.RowHandle].PrizeID = iprizeid;

                gridAdvPrize.RefreshData();
            }
        }

        private void cmdDelete_Click(object sender, RoutedEventArgs e)
        {
            // A negative handle means no row is focused.
            if (tvAdvPrize.FocusedRowHandle < 0)
                return;

            if (MessageBox.Show("是否确认删除？", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;

            tvAdvPrize.DeleteRow(tvAdvPrize.FocusedRowHandle);

            // Renumbering closes the gap left by the removed row; deleting ID 2 of 3 turns ID 3
            // into 2.
            DoReOrderAdvPrize();

            gridAdvPrize.RefreshData();
        }

        private void DoReOrderAdvPrize()
        {
            int i;

            for (i = 0; i < AdvPrizeList.Count; i++)
            {
                AdvPrizeList[i].AdvPrizeID = i + 1;
            }
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
