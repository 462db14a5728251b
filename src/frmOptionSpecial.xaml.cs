/*
 * Loads the prize list, the single special-settings record and the per-prize key and priority rows
 * into in-memory lists, and binds three DevExpress grids to them. Each of those lists takes names
 * and quota flags from PrizeList by PrizeID - 1, so PrizeList is filled first and the others are
 * derived from it. The user can reorder a global prize order and a separate order for the quota
 * prize chosen in the combo box, and can pick a key for each prize. DoUpdatePrizePriority writes
 * each per-prize reorder back into that prize's PrizeKey row as a pipe-joined ID string. OK
 * deletes and rewrites the stored settings and rows from the lists, while Cancel closes without
 * writing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace EggLottery
{
	public partial class frmOptionSpecial : Window
	{

        /// <summary>
        /// Prizes in read order. Other lists look rows up here by PrizeID - 1, which relies on the
        /// prize with ID n sitting at index n - 1.
        /// </summary>
        List<Prize> PrizeList;

        /// <summary>
        /// One row per prize, bound to the key grid. Its PrizePriority strings are what OK saves as
        /// each prize's own order.
        /// </summary>
        List<PrizeKey> PrizeKeyList;

        /// <summary>
        /// The order shown for the prize selected in cmbQuotaPrize. It never contains that selected
        /// prize itself.
        /// </summary>
        List<PrizePriority> PrizePriorityList;

        /// <summary>
        /// The global prize order bound to its grid. OK saves it as pipe-joined PrizeIDs in list
        /// order.
        /// </summary>
        List<GlobalPriority> GlobalPriorityList;

        /// <summary>
        /// Position k holds the PrizeID of combo item k, so cmbQuotaPrize.SelectedIndex maps to a
        /// prize through this list.
        /// </summary>
        List<int> QuotaPrizeIDList;//匹配下拉框加中额的奖

        /// <summary>
        /// Resource ids of the key choices. A choice's position in this array is the PrizeKeyIndex
        /// that gets stored, and position 0 is also the text given to prizes that have no stored
        /// key row.
        /// </summary>
        private static readonly int[] PrizeKeyStringIds =
        {
            26248, 26688, 26696, 26704, 26712, 26720, 26728, 26736, 26744, 26752,
            26760, 26770, 26780, 26790, 26796, 26802, 208, 26808, 26814, 26820,
            26826, 26832, 26838, 26844, 26850, 26856, 15112, 26862, 26868, 26874,
            26880, 26886, 26892, 26898, 26904, 26910, 26916, 26922, 26928, 26934,
            26940, 26946, 26952, 26958, 26964, 26970, 26976, 26982, 26988, 26994,
            27014, 27034, 27054, 27074, 27094, 27114, 27134, 27154, 27174, 27194,
            27216, 27236, 27264, 27296, 27314, 27332, 27350
        };

        /// <summary>
        /// The lists are created before InitializeComponent, so they exist before any handler runs.
        /// Later loads only clear and refill them.
        /// </summary>
        public frmOptionSpecial()
        {
            PrizeKeyList = new List<PrizeKey>();
            QuotaPrizeIDList = new List<int>();
            PrizePriorityList = new List<PrizePriority>();
            PrizeList = new List<Prize>();
            GlobalPriorityList = new List<GlobalPriority>();
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing first lets a repeated load rebuild every list without duplicate rows.
            PrizeList.Clear();
            PrizeKeyList.Clear();
            PrizePriorityList.Clear();
            GlobalPriorityList.Clear();
            QuotaPrizeIDList.Clear();
            cmbQuotaPrize.Items.Clear();

            clsPrize prize = new clsPrize();
            prize.GetPrizes();
            while (prize.Read())
            {
                PrizeList.Add(new Prize { PrizeID = prize.PrizeID, PrizeName = prize.PrizeName, PrizeRatio = prize.PrizeRatio, Quota = prize.Quota, PresentTime = prize.PresentTime, PresentCount = 0, PrizeRatioPercent = 0 });
            }
            prize.CloseDataReader();
            prize = null;

            // Only the first row of the special record is read.
            clsSpecial special = new clsSpecial();
            special.GetSpecial();
            special.Read();
            chkEnableSpecial.IsChecked = special.EnableSpecial;
            // A stored mode of 0, 1 or 2 checks the matching option. Any other value leaves all
            // three unchecked.
            optGenerateBySoftware.IsChecked = (special.GenerateModeAfterQuota == 0);
            optGenerateByPrizePrority.IsChecked = (special.GenerateModeAfterQuota == 1);
            optGenerateByGlobalPrority.IsChecked = (special.GenerateModeAfterQuota == 2);
            string GlobalOrder = special.GlobalPrizePriority;
            special.CloseDataReader();
            special = null;

            // With no saved order, the default lists prize IDs from last to first. For example,
            // three prizes give "3|2|1".
            if (GlobalOrder.Length == 0)
            {
                for (int i = PrizeList.Count - 1; i >= 0; i--)
                {
                    if (i != 0)
                    {
                        GlobalOrder = GlobalOrder + PrizeList[i].PrizeID + "|";
                    }
                    else
                    {
                        GlobalOrder = GlobalOrder + PrizeList[i].PrizeID;
                    }
                }
            }

            string[] Priority;
            // Pieces that are not numbers are skipped and IDs above PrizeList.Count are dropped.
            // Order counts only the entries that are kept, so numbering stays 1, 2, 3 with no
            // gaps.
            Priority = GlobalOrder.Split('|');
            int Order = 1;
            for (int i = 0; i < Priority.Length; i++)
            {
                int t;
                if (int.TryParse(Priority[i], out t))
                {
                    if (t <= PrizeList.Count)
                    {
                        GlobalPriorityList.Add(new GlobalPriority { PriorityOrder = Order++, PrizeID = t, PrizeName = PrizeList[t - 1].PrizeName, Quota = PrizeList[t - 1].Quota });
                    }
                }
            }

            // Any prize missing from the saved order is appended, so every prize appears. For
            // example, saved "2" with three prizes gives 2, 1, 3.
            for (int i = 0; i < PrizeList.Count; i++)
            {
                if (!GlobalPriorityList.Exists(g => g.PrizeID == PrizeList[i].PrizeID))
                    GlobalPriorityList.Add(new GlobalPriority { PriorityOrder = Order++, PrizeID = PrizeList[i].PrizeID, PrizeName = PrizeList[i].PrizeName, Quota = PrizeList[i].Quota });
            }

            // Each stored key row gets its display text from App.DoParseSpecialKey. Reading stops
            // once there are as many rows as prizes, so extra stored rows are ignored.
            string PrizeKeyText = "";
            clsPrizeKeyAndPriority keyAndPriority = new clsPrizeKeyAndPriority();
            keyAndPriority.GetAllPrizeKeyAndPriority();
            while (keyAndPriority.Read())
            {
                App.DoParseSpecialKey(keyAndPriority.PrizeKeyIndex, out PrizeKeyText);
                PrizeKeyList.Add(new PrizeKey { PrizeID = keyAndPriority.PrizeID, PrizeName = PrizeList[keyAndPriority.PrizeID - 1].PrizeName, PrizeKeyIndex = keyAndPriority.PrizeKeyIndex, PrizeKeyText = PrizeKeyText, Quota = PrizeList[keyAndPriority.PrizeID - 1].Quota, PrizePriority = keyAndPriority.PrizePriority });
                if (PrizeKeyList.Count == PrizeList.Count)
                {
                    break;
                }
            }
            keyAndPriority.CloseDataReader();
            keyAndPriority = null;

            // Rows for prizes without a stored key are added with key index 0 and an empty
            // priority string. PrizeKeyList.Count + 1 is read before each Add, so the new IDs
            // follow on. For example, 2 stored rows out of 4 prizes give new rows with IDs 3 and
            // 4.
            int MissingKeys = PrizeList.Count - PrizeKeyList.Count;
            for (int i = 0; i < MissingKeys; i++)
            {
                PrizeKeyList.Add(new PrizeKey { PrizeID = PrizeKeyList.Count + 1, PrizeName = PrizeList[PrizeKeyList.Count].PrizeName, PrizeKeyIndex = 0, PrizeKeyText = LookUpString(26248), Quota = PrizeList[PrizeKeyList.Count].Quota, PrizePriority = "" });
            }

            // The combo items and QuotaPrizeIDList are filled together in the same order, which
            // keeps SelectedIndex valid as an index into the ID list.
            for (int i = 0; i < PrizeList.Count; i++)
            {
                if (PrizeList[i].Quota == true)
                {
                    cmbQuotaPrize.Items.Add(PrizeList[i].PrizeName + "(" + PrizeList[i].PrizeID + ")");
                    QuotaPrizeIDList.Add(PrizeList[i].PrizeID);
                }
            }

            // An empty combo keeps SelectedIndex at -1. DoUpdatePrizePriority checks the item
            // count before it uses the index.
            if (cmbQuotaPrize.Items.Count > 0)
            {
                cmbQuotaPrize.SelectedIndex = 0;
            }

            // The grids are bound only after every list is complete.
            gridPrizeKey.ItemsSource = PrizeKeyList;
            gridGlobalPriority.ItemsSource = GlobalPriorityList;
            gridPrizePriority.ItemsSource = PrizePriorityList;
        }

        /// <summary>
        /// Renumbers PriorityOrder to 1..Count in list position, after a swap or a rebuild has
        /// changed the positions.
        /// </summary>
        private void DoUpdatePriorityOrder()
        {   
            
                int i;
                if (PrizePriorityList.Count > 0)
                {
                    i = 0;
                    while (i < PrizePriorityList.Count)
                    {
                        PrizePriorityList[i].PriorityOrder = i + 1;
                        i++;
                    }
                   
                }
            

        
        }

        /// <summary>
        /// Joins the PrizeIDs of PrizePriorityList with "|" and stores the result in the PrizeKey
        /// row of the selected quota prize, found at its PrizeID - 1. For example, a list of 3 then
        /// 1 stores "3|1", and an empty list stores "". Nothing happens while the combo has no
        /// items.
        /// </summary>
        private void DoUpdatePrizePriority()
        {
            {   
                string PrizePriority;
                if (cmbQuotaPrize.Items.Count != 0)
                {
                    PrizePriority = "";
                    int i = 0;
                    while (true)
                    {
                     
                        // This is the loop's only exit, so the row is written only once the whole
                        // list has been joined.
                        if (i >= PrizePriorityList.Count)
                        {
                            PrizeKeyList[QuotaPrizeIDList[cmbQuotaPrize.SelectedIndex] - 1].PrizePriority = PrizePriority;
                            break;
                        }

                        // The last ID gets no trailing separator.
                        if (i == PrizePriorityList.Count - 1)
                        {
                            PrizePriority = PrizePriority + PrizePriorityList[i].PrizeID;
                            i++;
                            continue;
                        }
                        PrizePriority = PrizePriority + PrizePriorityList[i].PrizeID + "|";
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// When special mode is enabled, duplicate keys are refused first. Then the special record
        /// and all key rows are deleted and rewritten from the lists.
        /// </summary>
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            if (chkEnableSpecial.IsChecked.Value)
            {
                bool Exist = false;
                // Key indexes of 0 or below mean no key and are never compared, so many keyless
                // prizes are allowed. For example, indexes 0, 5, 0, 5 give a duplicate between
                // rows 1 and 3.
                for (int i = 0; i < PrizeKeyList.Count - 1; i++)
                {
                    if (PrizeKeyList[i].PrizeKeyIndex <= 0)
                    {
                        continue;
                    }
                    for (int j = i + 1; j < PrizeKeyList.Count; j++)
                    {
                        if (PrizeKeyList[i].PrizeKeyIndex == PrizeKeyList[j].PrizeKeyIndex)
                        {
                            Exist = true;
                            break;
                        }
                    }
                    if (Exist == true)
                    {
                        break;
                    }
                }
                if (Exist == true)
                {
                    // The warning returns before any delete, so nothing is saved and the window
                    // stays open.
                    MessageBox.Show(LookUpString(26532), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }

            clsSpecial Special = new clsSpecial();
          
            // Deleting all rows before adding the new record leaves the table with only the record
            // saved here.
            Special.DeleteAll();
            Special.NewRecord = true;
            Special.EnableSpecial = chkEnableSpecial.IsChecked.Value;

            if (optGenerateBySoftware.IsChecked.Value)
            {
                Special.GenerateModeAfterQuota = 0;
            }
            if (optGenerateByPrizePrority.IsChecked.Value)
            {
                Special.GenerateModeAfterQuota = 1;
            }
            if (optGenerateByGlobalPrority.IsChecked.Value)
            {
                Special.GenerateModeAfterQuota = 2;
            }

            // Joins the global order from current list positions, so moves in the grid decide the
            // saved order.
            string GlobalPriority = "";
            for (int i = 0; i < GlobalPriorityList.Count; i++)
            {
                if (i == GlobalPriorityList.Count - 1)
                {
                    GlobalPriority = GlobalPriority + GlobalPriorityList[i].PrizeID;
                }
                else
                {
                    GlobalPriority = GlobalPriority + GlobalPriorityList[i].PrizeID + "|";
                }
            }
            Special.GlobalPrizePriority = GlobalPriority;
            Special.Save();

            // All key rows are deleted, then one row is saved for each PrizeKeyList entry, in list
            // order.
            new clsPrizeKeyAndPriority().DeleteAll();
            for (int i = 0; i < PrizeKeyList.Count; i++)
            {
                clsPrizeKeyAndPriority PrizeKeyAndPriority = new clsPrizeKeyAndPriority();
                PrizeKeyAndPriority.NewRecord = true;
                PrizeKeyAndPriority.PrizeID = PrizeKeyList[i].PrizeID;
                PrizeKeyAndPriority.PrizeKeyIndex = PrizeKeyList[i].PrizeKeyIndex;
                PrizeKeyAndPriority.PrizePriority = PrizeKeyList[i].PrizePriority;
                PrizeKeyAndPriority.Save();
            }

            // The window closes only after every save has run.
            base.Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving, so all edits held in the lists are lost.
            base.Close();
        }

        private void cmdMoveUpGlobal_Click(object sender, RoutedEventArgs e)
        {
            
                int i;
                // The focused row handle is used directly as the list index, which relies on the
                // grid rows staying in list order.
                i = gridGlobalPriority.View.FocusedRowHandle;
                if (i < 0)
                {
                    MessageBox.Show("Vui lòng chọn một hàng mà bạn muốn di chuyển!", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                if (i == 0)
                {
                    MessageBox.Show(LookUpString(26596), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                gridGlobalPriority.View.DataControl.CurrentColumn = gridGlobalPriority.Columns[LookUpString(1082)];
                // Swaps the focused row with the one above it.
                GlobalPriority item = GlobalPriorityList[i - 1];
                GlobalPriorityList[i - 1] = GlobalPriorityList[i];
                GlobalPriorityList[i] = item;
                // Only the two swapped rows are renumbered. For example, i = 2 gives rows 1 and 2
                // the orders 2 and 3.
                GlobalPriorityList[i - 1].PriorityOrder = i;
                GlobalPriorityList[i].PriorityOrder = i + 1;
                gridGlobalPriority.RefreshData();
                // Focus follows the moved row, so repeated clicks keep moving the same prize.
                gridGlobalPriority.View.FocusedRowHandle = i - 1;
            
          

        }

        private void cmdMoveDownGlobal_Click(object sender, RoutedEventArgs e)
        {
           
                int i;
                i = gridGlobalPriority.View.FocusedRowHandle;
                if (i < 0)
                {
                    MessageBox.Show("Vui lòng chọn một hàng mà bạn muốn di chuyển!", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                // The last row cannot move down.
                if (i == GlobalPriorityList.Count - 1)
                {
                    MessageBox.Show(LookUpString(26628), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                gridGlobalPriority.View.DataControl.CurrentColumn = gridGlobalPriority.Columns[LookUpString(1082)];
                GlobalPriority item = GlobalPriorityList[i + 1];
                GlobalPriorityList[i + 1] = GlobalPriorityList[i];
                GlobalPriorityList[i] = item;
                // For example, i = 0 gives rows 0 and 1 the orders 1 and 2.
                GlobalPriorityList[i].PriorityOrder = i + 1;
                GlobalPriorityList[i + 1].PriorityOrder = i + 2;
                gridGlobalPriority.RefreshData();
                gridGlobalPriority.View.FocusedRowHandle = i + 1;

            
        }

        /// <summary>
        /// Moves rows the same way as the global list, but renumbers the whole list and writes the
        /// order back into PrizeKeyList so that OK saves it.
        /// </summary>
        private void cmdMoveUpPrize_Click(object sender, RoutedEventArgs e)
        {
          
                int i;
                i = gridPrizePriority.View.FocusedRowHandle;
                if (i < 0)
                {
                    MessageBox.Show("Vui lòng chọn một hàng mà bạn muốn di chuyển!", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (i == 0)
                {
                    MessageBox.Show(LookUpString(26596), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                gridPrizePriority.View.DataControl.CurrentColumn = gridPrizePriority.Columns[LookUpString(1082)];
                PrizePriority prizePriority = PrizePriorityList[i - 1];
                PrizePriorityList[i - 1] = PrizePriorityList[i];
                PrizePriorityList[i] = prizePriority;
                DoUpdatePriorityOrder();
                gridPrizePriority.RefreshData();
                gridPrizePriority.View.FocusedRowHandle = i - 1;
                // This runs after the swap so the stored string follows the new order.
                DoUpdatePrizePriority();
            

        }

        private void cmdMoveDownPrize_Click(object sender, RoutedEventArgs e)
        {
         
                int i;
                i = gridPrizePriority.View.FocusedRowHandle;
                if (i < 0)
                {
                    MessageBox.Show("Vui lòng chọn một hàng mà bạn muốn di chuyển!", App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (i == PrizePriorityList.Count - 1)
                {
                    MessageBox.Show(LookUpString(26628), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                gridPrizePriority.View.DataControl.CurrentColumn = gridPrizePriority.Columns[LookUpString(1082)];
                PrizePriority prizePriority = PrizePriorityList[i + 1];
                PrizePriorityList[i + 1] = PrizePriorityList[i];
                PrizePriorityList[i] = prizePriority;
                DoUpdatePriorityOrder();
                gridPrizePriority.RefreshData();
                gridPrizePriority.View.FocusedRowHandle = i + 1;
                // Keeps the selected prize's stored string in step with the row just moved down.
                DoUpdatePrizePriority();
           

        }

        /// <summary>
        /// Converts the chosen key text into its position in PrizeKeyStringIds and stores that as
        /// the row's PrizeKeyIndex. For example, picking the third text stores 2. A text not in the
        /// list gives -1, which the OK check treats as no key.
        /// </summary>
        private void tvPrizeKey_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // Only the column whose Name equals string 26662 is handled.
            if (e.Column.Name != LookUpString(26662))
            {
                return;
            }

            List<string> result = new List<string>();
            foreach (int id in PrizeKeyStringIds)
            {
                result.Add(LookUpString(id));
            }

            string Value = (string)e.Value;

            // The row handle is used as the list index.
            PrizeKeyList[e.RowHandle].PrizeKeyIndex = result.IndexOf(Value);
            gridPrizeKey.RefreshData();
        }

        /// <summary>
        /// Rebuilds the order for the newly selected quota prize. It uses the prize's stored
        /// string, or the current global order if that is empty, then appends missing prizes,
        /// removes the selected prize, renumbers and writes the result back.
        /// </summary>
        private void cmbQuotaPrize_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            PrizePriorityList.Clear();
            // SelectedIndex gives the PrizeID through QuotaPrizeIDList, and that PrizeID gives the
            // key row at index ID - 1.
            string PrizePriority = PrizeKeyList[QuotaPrizeIDList[cmbQuotaPrize.SelectedIndex] - 1].PrizePriority;
            if (PrizePriority.Length == 0)
            {
                for (int i = 0; i < GlobalPriorityList.Count; i++)
                {
                    if (i == GlobalPriorityList.Count - 1)
                    {
                        PrizePriority = PrizePriority + GlobalPriorityList[i].PrizeID;
                    }
                    else
                    {
                        PrizePriority = PrizePriority + GlobalPriorityList[i].PrizeID + "|";
                    }
                }
            }

            string[] Priority;
            // Parsing follows the global rules: pieces that are not numbers are skipped and IDs
            // above PrizeList.Count are dropped.
            Priority = PrizePriority.Split('|');
            int Order = 1;
            int ID;
            for (int j = 0; j < Priority.Length; j++)
            {
                if (int.TryParse(Priority[j], out ID))
                {
                    if (ID > PrizeList.Count)
                    {
                        continue;
                    }
                    PrizePriorityList.Add(new PrizePriority { PriorityOrder = Order++, PrizeID = ID, PrizeName = PrizeList[ID - 1].PrizeName, Quota = PrizeList[ID - 1].Quota });
                }
            }

            // Appends any prize that the string left out, so all prizes are present before the
            // selected one is removed.
            for (int i = 0; i < PrizeList.Count; i++)
            {
                if (!PrizePriorityList.Exists(p => p.PrizeID == PrizeList[i].PrizeID))
                    PrizePriorityList.Add(new PrizePriority { PriorityOrder = Order++, PrizeID = PrizeList[i].PrizeID, PrizeName = PrizeList[i].PrizeName, Quota = PrizeList[i].Quota });
            }

            // Walking backwards keeps RemoveAt from shifting entries that have not yet been
            // checked. For example, with prize 2 selected, the list 3, 2, 1 becomes 3, 1, which
            // renumbering turns into orders 1 and 2.
            for (int j = PrizePriorityList.Count - 1; j >= 0; j--)
            {
                if (PrizePriorityList[j].PrizeID == QuotaPrizeIDList[cmbQuotaPrize.SelectedIndex])
                {
                    PrizePriorityList.RemoveAt(j);
                }
            }

            DoUpdatePriorityOrder();
            gridPrizePriority.RefreshData();
            // Writing back here means that merely selecting a prize stores its order, even the
            // default taken from the global list.
            DoUpdatePrizePriority();
        }

       
    }
}
