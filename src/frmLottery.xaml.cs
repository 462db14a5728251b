/*
 * Drives a lottery window's key handling and picks the prize index for each draw. DoInitLottery
 * fills PrizeList, AdvPrizeList and LotteryCount from the stored prizes, records and scheduled
 * advanced prizes. DoGeneratePrize then reads that state: it first honours a due advanced prize,
 * and otherwise draws random indexes filtered by present time, ratio and quota, with a bounded
 * number of retries. Window_KeyDown handles exit, special, reset and control keys. The reset and
 * control keys act only while mblnDrawFinished is true and mblnLotteryFinished is false.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Core;

namespace EggLottery
{
	/// <summary>
	/// Interaction logic for frmLottery.xaml
	/// </summary>
	public partial class frmLottery : Window
	{
		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			MainWindow window = (MainWindow)this.Owner;

			// Shift with Escape closes at once without confirmation and sets
			// App.AutoExitApplication; the return skips the remaining key checks.
			if (Keyboard.IsKeyDown(System.Windows.Input.Key.Escape) && (Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift)))
			{
				window.msoundPlayer.Stop();
				window.mmediaPlayer.Stop();

				App.AutoExitApplication = true;
				this.Close();
				return;
			}

			if (e.Key == System.Windows.Input.Key.Escape && DXMessageBox.Show(LanguageUtility.GetResObj("frmLottery_Msg_ShowExitConfirm"), App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				window.msoundPlayer.Stop();
				window.mmediaPlayer.Stop();

				this.Close();
			}

			if (IsSpecialLicenseType() && mblnEnableSpecial == true)
			{
				DoSpecialKey(e.Key);
			}

			// The reset key clears the selected egg (-1) and starts resetTimer, recording its
			// start time in resetTimerStart.
			if (e.Key == App.ResetKey && mintResetMode == 2 && mblnLotteryFinished == false && mblnDrawFinished == true)
			{
				mintEggIndex = -1;
				this.resetTimerStart = DateTime.Now;
				this.resetTimer.Start();
			}
			else if (e.Key == App.ControlKey && App.EnableControlKey == true && mblnLotteryFinished == false && mblnDrawFinished == true)
			{
				int i = 0;
				bool blnEnabledEggs = false;

				// The control key only shows the prize picture and enables drawing if at least one
				// egg is still enabled.
				for (i = 0; i < EggList.Count; i++)
				{
					if (EggList[i].Enabled == true)
					{
						blnEnabledEggs = true;
						break;
					}
				}

				if (blnEnabledEggs == true)
				{
					DoProcessPrizePicture();
					mblnDrawEnabled = true;
				}
			}
		}

		private void DoInitLottery()
		{
			int i = 0;
			clsPrize cPrize = null;
			clsRecord cRecord = null;
			clsAdvancedPrize cAdvPrize = null;

			double dblTotalRate = 0.0;

			cPrize = new clsPrize();
			cPrize.GetPrizes();

			while (cPrize.Read())
			{
				Prize prize = new Prize();
				prize.PrizeID = cPrize.PrizeID;
				prize.PrizeName = cPrize.PrizeName;
				prize.PrizeRatio = cPrize.PrizeRatio;
				prize.Quota = cPrize.Quota;
				prize.PresentTime = cPrize.PresentTime;
				prize.PresentCount = 0;
				prize.PrizeRatioPercent = 0.0;
				prize.Picture = cPrize.Picture;
				prize.VoucherID = cPrize.VoucherID;
				PrizeList.Add(prize);

				dblTotalRate += cPrize.PrizeRatio;
			}

			cPrize.CloseDataReader();

			// Each prize's share of the total ratio becomes its target fraction, e.g. ratios 2, 3
			// and 5 give 0.2, 0.3 and 0.5.
			for (i = 0; i < PrizeList.Count; i++)
			{
				PrizeList[i].PrizeRatioPercent = PrizeList[i].PrizeRatio / dblTotalRate;
			}

			cRecord = new clsRecord();
			cRecord.GetAllPrizeCount();

			while (cRecord.ReadCount())
			{
				// PrizeID is used as a 1-based index into PrizeList, so counts for IDs beyond the
				// list are not stored per prize but still add to LotteryCount.
				if (cRecord.PrizeID <= PrizeList.Count)
				{
					PrizeList[cRecord.PrizeID - 1].PresentCount = cRecord.PrizeCount;
				}

				LotteryCount += cRecord.PrizeCount;
			}

			cRecord.CloseDataReader();

			cAdvPrize = new clsAdvancedPrize();
			cAdvPrize.GetAdvPrizes();

			while (cAdvPrize.Read())
			{
				if (cAdvPrize.PrizeID > PrizeList.Count)
				{
					continue;
				}

				AdvancedPrizeData advPrize = new AdvancedPrizeData();
				advPrize.AdvPrizeID = cAdvPrize.AdvPrizeID;
				advPrize.PrizeID = cAdvPrize.PrizeID;
				advPrize.PresentTime = cAdvPrize.PresentTime;
				advPrize.Finished = (cAdvPrize.Status == 1);
				AdvPrizeList.Add(advPrize);
			}

			cAdvPrize.CloseDataReader();

			// Trial licences stop the lottery once 50 draws have been recorded.
			if ((App.LicenseType() == License_Type.Trial || App.LicenseType() == License_Type.TrialSpecial) && LotteryCount >= 50)
			{
				DXMessageBox.Show(LanguageUtility.GetResObj("frmLottery_Msg_LimitExceed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
				mblnLotteryFinished = true;
			}

			DoGetEggs();
		}

		private static readonly RandomNumberGenerator prizeRandom = new RNGCryptoServiceProvider();

		private static int GetRandomIndex(int count)
		{
			byte[] buffer = new byte[4];
			// limit is the largest multiple of count not above uint.MaxValue, so values at or
			// above it are redrawn and every index is equally likely; for count 10, limit is
			// 4294967290 and the six values above it are rejected.
			uint limit = uint.MaxValue - (uint.MaxValue % (uint)count);
			uint value;

			do
			{
				prizeRandom.GetBytes(buffer);
				value = BitConverter.ToUInt32(buffer, 0);
			} while (value >= limit);

			return (int)(value % (uint)count);
		}

		private int DoGeneratePrize()
		{
			int i = 0, j = 0, intMaxRemainRecord = 0;
			bool blnFound = false;
			DateTime dtCheckTime = DateTime.Now;
			double dblTotalCount = 0.0;
			int intMaxRetryCount = PrizeList.Count * 10;
			int intRetryCount = 0;

			if (App.LicenseType() == License_Type.HASP || App.LicenseType() == License_Type.HASPSpecial)
			{
				DoCheckHASP();
			}

			for (j = 0; j < PrizeList.Count; j++)
			{
				dblTotalCount += PrizeList[j].PrizeRatio;
			}

			if (dblTotalCount == 0)
			{
				DXMessageBox.Show(LanguageUtility.GetResObj("frmLottery_Msg_PrizeCountZero"), App.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
				mblnLotteryFinished = true;
				return -1;
			}

			// DoCheckAdvPrize returns a 1-based PrizeID, or 0 when none is due, so a positive
			// result is decremented to a list index.
			i = DoCheckAdvPrize();

			if (i > 0)
			{
				i--;
				NextPrize = i;
				return i;
			}

			this.advPrizeID = 0;
			intMaxRemainRecord = DoGetMaxRemainIndex();

			if (intMaxRemainRecord == -1)
			{
				if (LotteryCount == 0)
				{
					DXMessageBox.Show(LanguageUtility.GetResObj("frmLottery_Msg_NoPrizeRemain"), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
				}
				else
				{
					DXMessageBox.Show(LanguageUtility.GetResObj("frmLottery_Msg_RetryCountExceed"), App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
				}

				mblnLotteryFinished = true;
				return -1;
			}

			// With no draws recorded yet, the ratio test below has no history, so the index from
			// DoGetMaxRemainIndex is used directly.
			if (LotteryCount == 0)
			{
				i = intMaxRemainRecord;
				NextPrize = i;
				return i;
			}

			while (blnFound == false)
			{
				intRetryCount++;
				i = GetRandomIndex(PrizeList.Count);

				// The prize is accepted only if one more win keeps its share within its target,
				// e.g. with LotteryCount 9 and target 0.2, PresentCount 1 gives 2/10 = 0.2
				// (accepted) but PresentCount 2 gives 3/10 (rejected).
				if (PrizeList[i].PresentTime <= dtCheckTime && ((double)(PrizeList[i].PresentCount + 1) / (LotteryCount + 1) <= PrizeList[i].PrizeRatioPercent))
				{
					// When Quota is set, PrizeRatio also caps the total number of wins for that
					// prize.
					if (PrizeList[i].Quota == false || PrizeList[i].PresentCount < PrizeList[i].PrizeRatio)
					{
						blnFound = true;
					}
				}

				// After PrizeList.Count * 10 failed tries the loop falls back to the index from
				// DoGetMaxRemainIndex.
				if (intRetryCount > intMaxRetryCount)
				{
					i = intMaxRemainRecord;
					blnFound = true;
				}
			}

			NextPrize = i;
			return i;
		}

		private int DoCheckAdvPrize()
		{
			int i = 0, j = 0;
			System.DateTime dtNow = DateTime.Now;
			Prize prize = null;

			for (i = 0; i < AdvPrizeList.Count; i++)
			{
				// Advanced prizes are checked in list order, and the first one that is due and not
				// finished, whose prize is still within its quota, is used.
				if (AdvPrizeList[i].Finished == true || AdvPrizeList[i].PresentTime > dtNow)
				{
					continue;
				}

				prize = PrizeList[AdvPrizeList[i].PrizeID - 1];

				if (prize.Quota == false || prize.PresentCount < prize.PrizeRatio)
				{
					j = AdvPrizeList[i].PrizeID;
					this.advPrizeID = AdvPrizeList[i].AdvPrizeID;
					break;
				}
			}

			return j;
		}
	}
}
