/*
 * Picks which prize the draw gives next when an operator presses a special key, and loads the
 * settings that choice depends on. DoGetSpecialSetting must run first: it reads the special record
 * and fills GlobalPriorityList and PrizeKeyList, which DoSpecialKey and both fallback methods
 * read. DoSpecialKey maps the pressed key to a prize and sets NextPrize to it if that prize can
 * still be given. Otherwise it falls back to either a per-prize or a global priority order, chosen
 * by mintGenerateModeAfterQuota. Printing a voucher is handed to a background worker.
 */
using System;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Data.SQLite;

namespace EggLottery
{
    /// <summary>
    /// Interaction logic for frmLottery.xaml
    /// </summary>
    public partial class frmLottery : Window
    {
        /// <summary>
        /// Sets NextPrize from the special key pressed; on any early return NextPrize keeps its
        /// earlier value.
        /// </summary>
        private void DoSpecialKey(Key specialPrizeKey)
        {
            int intPrizeIndex = 0;

            if (!mblnAllowPressSpecialKey)
                return;

            // Only the HASPSpecial license type checks the hardware key on each press.
            if (GetLicenseType() == License_Type.HASPSpecial)
                DoCheckHASP();

            bool isSpecialKeyFound = false;
            for (int j = 0; j < PrizeKeyList.Count; j++)
            {
                string strResult;

                // Each stored key index is parsed back into a Key and compared, so the first
                // PrizeKeyList entry that parses to the pressed key wins.
                var key = App.DoParseSpecialKey(GetPrizeKeyIndex(PrizeKeyList[j]), out strResult);

                if (key == specialPrizeKey)
                {
                    isSpecialKeyFound = true;
                    // PrizeID is 1-based, so PrizeID 3 gives PrizeList index 2.
                    intPrizeIndex = PrizeKeyList[j].PrizeID - 1;
                    break;
                }
            }

            if (!isSpecialKeyFound)
                return;

            if (intPrizeIndex >= PrizeList.Count)
                return;

            // A prize can be given if its quota flag is off, or its present count is still below
            // its ratio value; e.g. with a ratio of 5, counts 0 to 4 pass.
            if (!GetPrizeQuota(PrizeList[intPrizeIndex]) ||
                GetPresentCount(PrizeList[intPrizeIndex]) < GetPrizeRatioValue(PrizeList[intPrizeIndex]))
            {
                NextPrize = intPrizeIndex;
                return;
            }

            // Modes other than 1 and 2 leave NextPrize unchanged when the pressed prize cannot be
            // given.
            switch (mintGenerateModeAfterQuota)
            {
                case 1:
                    DoGeneratePrizeByPrizePriority(intPrizeIndex);
                    break;
                case 2:
                    DoGeneratePrizeByGlobalPriority();
                    break;
            }
        }

        /// <summary>
        /// Walks the global order and sets NextPrize to the first prize that passes the same quota
        /// and ratio test; if none passes, NextPrize is left unchanged.
        /// </summary>
        private void DoGeneratePrizeByGlobalPriority()
        {
            for (int i = 0; i <= GlobalPriorityList.Count - 1; i++)
            {
                int number = GetGlobalPrizeId(GlobalPriorityList[i]);

                // Global prize ids are 1-based, so ids above the prize count are skipped rather
                // than indexed.
                if (number > PrizeList.Count)
                    continue;

                if (!GetGlobalPrizeQuota(GlobalPriorityList[i]) ||
                    GetPresentCount(PrizeList[number - 1]) < GetPrizeRatioValue(PrizeList[number - 1]))
                {
                    NextPrize = number - 1;
                    return;
                }
            }
        }

        /// <summary>
        /// Rebuilds PrizePriorityList for the pressed prize and sets NextPrize to the first entry
        /// in it that can still be given.
        /// </summary>
        private void DoGeneratePrizeByPrizePriority(int prizeIndex)
        {
            PrizePriorityList.Clear();

            // The prize key is looked up by PrizeID, which is prizeIndex + 1.
            string strPriority = (string)GetPrizeKeyPriority(PrizeKeyList.Find(k => k.PrizeID == prizeIndex + 1));

            // With no priority of its own, the prize borrows the global order as a pipe-joined
            // string; global ids 3, 2, 1 give "3|2|1" with no trailing pipe.
            if (strPriority.Length == 0)
            {
                for (int i = 0; i <= GlobalPriorityList.Count - 1; i++)
                {
                    if (i == GlobalPriorityList.Count - 1)
                        strPriority = strPriority + GetGlobalPrizeId(GlobalPriorityList[i]);
                    else
                        strPriority = strPriority + GetGlobalPrizeId(GlobalPriorityList[i]) + "|";
                }
            }

            string[] Priority = strPriority.Split('|');
            int j = 1;
            int number;

            for (int index = 0; index < Priority.Length; index++)
            {
                // Tokens that are not integers, such as empty ones, are skipped without using up
                // an order number.
                if (!int.TryParse(Priority[index], out number))
                    continue;

                if (number > PrizeList.Count)
                    continue;

                PrizePriority prizePriority = new PrizePriority();
                SetPrizePriorityOrder(prizePriority, j++);
                SetPrizePriorityId(prizePriority, number);
                SetPrizePriorityName(prizePriority, GetPrizeName(PrizeList[number - 1]));
                SetPrizePriorityQuota(prizePriority, GetPrizeQuota(PrizeList[number - 1]));
                PrizePriorityList.Add(prizePriority);
            }

            // Every prize not yet listed is appended in PrizeList order, apart from the pressed
            // prize, which is left out here.
            for (int r = 0; r < PrizeList.Count; r++)
            {
                // Order numbers continue from j, so appended prizes rank after all listed ones.
                if (r != prizeIndex && !PrizePriorityList.Exists(p => GetPrizePriorityId(p) == r + 1))
                {
                    PrizePriority prizePriority = new PrizePriority();
                    SetPrizePriorityOrder(prizePriority, j++);
                    SetPrizePriorityId(prizePriority, r + 1);
                    SetPrizePriorityName(prizePriority, GetPrizeName(PrizeList[r]));
                    SetPrizePriorityQuota(prizePriority, GetPrizeQuota(PrizeList[r]));
                    PrizePriorityList.Add(prizePriority);
                }
            }

            for (int x = 0; x <= PrizePriorityList.Count - 1; x++)
            {
                int priority = GetPrizePriorityId(PrizePriorityList[x]);

                if (priority > PrizeList.Count)
                    continue;

                if (!GetPrizePriorityQuota(PrizePriorityList[x]) ||
                    GetPresentCount(PrizeList[priority - 1]) < GetPrizeRatioValue(PrizeList[priority - 1]))
                {
                    NextPrize = priority - 1;
                    return;
                }
            }
        }

        /// <summary>
        /// Loads the special-draw settings, then builds GlobalPriorityList and PrizeKeyList so that
        /// each prize appears in both.
        /// </summary>
        private void DoGetSpecialSetting()
        {
            clsSpecial objSpecial = new clsSpecial();
            RunSpecialDraw(objSpecial);
            ReadSpecialRecord(objSpecial);
            mblnEnableSpecial = GetSpecialEnabled(objSpecial);
            mintGenerateModeAfterQuota = GetGenerateModeAfterQuota(objSpecial);
            string strSpecial = (string)GetSpecialGlobalPrizePriority(objSpecial);
            // The reader is closed before the lists are built; every value needed from it is read
            // first.
            CloseSpecialDataReader(objSpecial);
            objSpecial = null;

            // With no stored global order, prizes are ranked from last to first; three prizes give
            // "3|2|1" if their ids are 1 to 3.
            if (strSpecial.Length == 0)
            {
                for (int i = PrizeList.Count - 1; i >= 0; i--)
                {
                    if (i != 0)
                        strSpecial = strSpecial + GetPrizeId(PrizeList[i]) + "|";
                    else
                        strSpecial = strSpecial + GetPrizeId(PrizeList[i]);
                }
            }

            string[] arrSpecial = strSpecial.Split('|');

            int intPriorityOrder = 1;
            int numSpecialIdx;

            for (int i = 0; i < arrSpecial.Length; i++)
            {
                // Non-numeric and out-of-range entries are skipped; numSpecialIdx is a 1-based
                // prize id, so id 1 names PrizeList[0].
                if (!int.TryParse(arrSpecial[i], out numSpecialIdx)) continue;

                if (numSpecialIdx > PrizeList.Count) continue;

                GlobalPriority globalPriority = new GlobalPriority();
                SetGlobalPriorityOrder(globalPriority, intPriorityOrder++);
                SetGlobalPrizeId(globalPriority, numSpecialIdx);
                SetGlobalPrizeName(globalPriority, GetPrizeName(PrizeList[numSpecialIdx - 1]));
                SetGlobalPrizeQuota(globalPriority, GetPrizeQuota(PrizeList[numSpecialIdx - 1]));
                GlobalPriorityList.Add(globalPriority);
            }

            // Any prize the stored order left out is appended by id, so the global list covers
            // every prize.
            for (var j = 0; j < PrizeList.Count; j++)
            {
                if (!GlobalPriorityList.Exists(g => GetGlobalPrizeId(g) == j + 1))
                {
                    GlobalPriority globalPriority = new GlobalPriority();
                    SetGlobalPriorityOrder(globalPriority, intPriorityOrder++);
                    SetGlobalPrizeId(globalPriority, j + 1);
                    SetGlobalPrizeName(globalPriority, GetPrizeName(PrizeList[j]));
                    SetGlobalPrizeQuota(globalPriority, GetPrizeQuota(PrizeList[j]));
                    GlobalPriorityList.Add(globalPriority);
                }
            }

            string strSpecialKeyTemp = "";
            clsPrizeKeyAndPriority objPrizeKeyAndPriority = new clsPrizeKeyAndPriority();
            LoadAllPrizeKeyAndPriority(objPrizeKeyAndPriority);

            // One PrizeKey is built per stored record, in reader order; reading stops once there
            // are as many keys as prizes.
            while (ReadPrizeKeyAndPriority(objPrizeKeyAndPriority))
            {
                // Parsing fills strSpecialKeyTemp with the key's display text; the parsed key
                // itself is not used here.
                App.DoParseSpecialKey(GetPrizeKeyAndPriorityKeyIndex(objPrizeKeyAndPriority),
                                      out strSpecialKeyTemp);

                int prizeId = GetPrizeKeyAndPriorityId(objPrizeKeyAndPriority);
                PrizeKey prizeKey = new PrizeKey();
                SetPrizeKeyId(prizeKey, prizeId);
                // The record's prize id is 1-based and is used as PrizeList[prizeId - 1].
                SetPrizeKeyName(prizeKey, GetPrizeName(PrizeList[prizeId - 1]));
                SetPrizeKeyIndex(prizeKey, GetPrizeKeyAndPriorityKeyIndex(objPrizeKeyAndPriority));
                SetPrizeKeyText(prizeKey, strSpecialKeyTemp);
                SetPrizeKeyQuota(prizeKey, GetPrizeQuota(PrizeList[prizeId - 1]));
                SetPrizeKeyPriority(prizeKey, GetPrizeKeyAndPriorityPriority(objPrizeKeyAndPriority));
                PrizeKeyList.Add(prizeKey);

                if (PrizeKeyList.Count == PrizeList.Count)
                    break;
            }

            ClosePrizeKeyAndPriorityReader(objPrizeKeyAndPriority);
            objPrizeKeyAndPriority = null;

            // Prizes without a stored key get placeholder keys with index 0, text "0" and an empty
            // priority string.
            if (PrizeKeyList.Count < PrizeList.Count)
            {
                var lengthX = PrizeList.Count - PrizeKeyList.Count;
                for (var x = 0; x < lengthX; x++)
                {
                    int intCount = PrizeKeyList.Count;
                    PrizeKey prizeKey = new PrizeKey();
                    // Placeholder ids continue from the list length; with 5 prizes and 3 stored
                    // keys they get ids 4 and 5 and names from PrizeList[3] and PrizeList[4].
                    SetPrizeKeyId(prizeKey, intCount + 1);
                    SetPrizeKeyName(prizeKey, GetPrizeName(PrizeList[intCount]));
                    SetPrizeKeyIndex(prizeKey, 0);
                    SetPrizeKeyText(prizeKey, "0");
                    SetPrizeKeyQuota(prizeKey, GetPrizeQuota(PrizeList[intCount]));
                    SetPrizeKeyPriority(prizeKey, "");
                    PrizeKeyList.Add(prizeKey);
                }
            }
        }

        void bPrintVoucher_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // A null PrintQueue on a new PrintDialog is taken to mean there is no printer to use,
            // so printing stops here.
            if (new PrintDialog().PrintQueue == null)
            {
                MessageBox.Show("No printer installed. Please check on Devices & Printers in Control Panel.",
                                App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Only one voucher print may run at a time; a second click while the worker is busy
            // shows a message instead.
            if (workerPrintVoucher.IsBusy)
            {
                MessageBox.Show((string)GetResourceObject(26296),
                                App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            workerPrintVoucher.RunWorkerAsync();
        }
    }
}
