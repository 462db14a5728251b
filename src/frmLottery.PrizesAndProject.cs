/*
 * Implements the draw logic, result saving and setup of the lottery window. DoGetMaxRemainIndex
 * first calls DoUpdatePrizeRatioPercent to turn each prize's PrizeRatio into a share of the total,
 * then picks the prize index to award, which DoSavePrize stores along with any pending advanced
 * prize. DoGetProject and DoGetEggs load the stored project settings and egg layout, dividing
 * positions and sizes by the App DPI factors, and DoGetEggs builds one named, clickable Image per
 * egg on cvBack. The methods share PrizeList, LotteryCount, EggList and the window's setting
 * fields.
 */
using System;
using DevExpress.Xpf.Bars;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Animation;
namespace EggLottery
{
    /// <summary>
    /// frmLottery.xaml 的交互逻辑
    /// </summary>
    public partial class frmLottery : Window
    {
        #region 抽奖算法
        /// <summary>
        /// Returns the PrizeList index to award, or -1 if no prize qualifies. Prizes whose
        /// PresentTime is still in the future are always skipped.
        /// </summary>
        private int DoGetMaxRemainIndex()
        {
            int position = -1;
            double min = -1;
            double max = 0;
            long tick = DateTime.Now.Ticks;
            // Seeds from the current tick count by OR-ing its low and high 32-bit halves.
            Random r = new Random((int)(tick & 0xffffffffL) | (int)(tick >> 32));
            List<int> maxList = new List<int>();

            DoUpdatePrizeRatioPercent();

            // On the first draw no share has been given out yet, so the prize with the largest
            // PrizeRatio wins. While max is still 0, zero-ratio prizes tie and can be chosen.
            if (LotteryCount == 0)
            {
                for (int i = 0; i < PrizeList.Count; i++)
                {
                    if (PrizeList[i].PresentTime > DateTime.Now)
                        continue;

                    if (PrizeList[i].PrizeRatio > max)
                    {
                        max = PrizeList[i].PrizeRatio;
                        position = i;
                        maxList.Clear();
                        maxList.Add(i);
                        continue;
                    }

                    // On a tie the pick is redrawn among all tied indices so far, so the last
                    // redraw is uniform over every index tied for the maximum.
                    if (PrizeList[i].PrizeRatio == max)
                    {
                        maxList.Add(i);
                        position = maxList[r.Next(maxList.Count)];
                    }
                }
                return position;
            }

            for (int i = 0; i < PrizeList.Count; i++)
            {
                if (PrizeList[i].PresentTime > DateTime.Now)
                    continue;

                if (!(PrizeList[i].PrizeRatio > 0))
                    continue;

                // For a Quota prize, PrizeRatio also acts as a cap on PresentCount: once it has
                // been given that many times it is skipped.
                if (PrizeList[i].Quota && !(PrizeList[i].PresentCount < PrizeList[i].PrizeRatio))
                    continue;

                // Remaining share is the target share minus the share actually won. For example,
                // ratios 3 and 1 give shares 0.75 and 0.25; after 4 draws with counts 2 and 1,
                // remain is 0.25 and 0, so the first prize is picked.
                double remain = PrizeList[i].PrizeRatioPercent - (double)PrizeList[i].PresentCount / LotteryCount;

                // min starts at -1, so a prize is only considered if its remain is above -1.
                if (remain > min)
                {
                    min = remain;
                    position = i;
                    maxList.Clear();
                    maxList.Add(i);
                    continue;
                }

                if (remain == min)
                {
                    maxList.Add(i);
                    position = maxList[r.Next(maxList.Count)];
                }
            }
            return position;
        }
        /// <summary>
        /// The total counts only prizes already past their PresentTime, but every prize gets a
        /// PrizeRatioPercent. For example, available ratios 3 and 1 give 0.75 and 0.25.
        /// </summary>
        private void DoUpdatePrizeRatioPercent()
        {
            int prizeCount = PrizeList.Count;
            double Percent = 0.0D;
            int index = 0;
            while (index < prizeCount)
            {
                if (PrizeList[index].PresentTime <= DateTime.Now)
                    Percent += PrizeList[index].PrizeRatio;
                index++;
            }

            for(int i = 0; i < prizeCount; i++)
            {
                PrizeList[i].PrizeRatioPercent = PrizeList[i].PrizeRatio / Percent;
            }
        }
        #endregion 抽奖算法
        #region 数据读写
        private void DoSavePrize(int prize)
        {
            // Under a Trial or TrialSpecial license, nothing is written once LotteryCount is above
            // 50.
            if ((GetLicenseType() == License_Type.Trial || GetLicenseType() == License_Type.TrialSpecial) && LotteryCount > 50)
                return;

            clsRecord r = new clsRecord();
            r.NewRecord = true;
            r.PrizeID = PrizeList[prize].PrizeID;
            r.PrizeName = PrizeList[prize].PrizeName;
            r.LotteryTime = DateTime.Now;
            r.Save();

            // A positive advPrizeID marks that advanced prize as done. This is set in the
            // in-memory AdvPrizeList and also stored as Status 1.
            if(advPrizeID > 0)
            {
                AdvPrizeList.Find(a => a.AdvPrizeID == advPrizeID).Finished = true;
                clsAdvancedPrize advPrize = new clsAdvancedPrize();
                advPrize.GetAdvPrize(advPrizeID);
                // The stored row is loaded and its reader closed before Status is changed and
                // saved.
                advPrize.Read();
                advPrize.CloseDataReader();
                advPrize.Status = 1;
                advPrize.Save();
            }
        }
        #endregion 数据读写
        #region 系统读写
        private void DoCheckHASP()
        {
            // Without the key, the lottery is flagged as finished.
            if(!KeyExists(new clsHASP()))
            {
                mblnLotteryFinished = true;
            }
        }
        private void bExit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (MessageBox.Show("确定要退出" + App.Title + "吗?",
                                App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;

            // Owner must be a MainWindow, or the cast throws InvalidCastException. Its sound and
            // media players are stopped before the window closes.
            MainWindow m = (MainWindow)this.Owner;
            m.msoundPlayer.Stop();
            m.mmediaPlayer.Stop();
            this.Close();
        }
        private void DoGetProject()
        {
            clsProject p = new clsProject();
            p.GetProject();
            p.Read(false, false);
            DoDrawCuizi(p.CuiziType, p.CuiziScale / App.DpiWidthFactor, (Color)ColorConverter.ConvertFromString(p.CuiziColor));
            // Centers the 200-unit image in the window. For example, ActualWidth 1200 at factor 1
            // gives left 500.
            imgCuizi.SetValue(Canvas.LeftProperty, (ActualWidth - 200) / 2.0D / App.DpiWidthFactor);
            imgCuizi.SetValue(Canvas.TopProperty, (ActualHeight - 200) / 2.0D / App.DpiHeightFactor);
            mintZadanEffect = p.ZadanEffect;
            mintDrawControlMode = p.DrawControlMode;
            mintNextDrawWait = p.DrawControlTime;
            mdblPrizePictureMaxSize = p.PrizePictureMaxSize;
            mdblPrizeTransferSpeed = p.PrizeTransferSpeed;
            mblnHidePrizePicture = p.HidePrizePicture;
            mintPrizePictureStayAlign = p.PrizePictureStayAlign;
            // The control key is enabled only when DrawControlMode is 1.
            App.EnableControlKey = p.DrawControlMode == 1;
            App.ControlKey = ParseKey(p.DrawControlKey);
            p.CloseDataReader();
            p = null;
        }
        public void DoGetEggs()
        {
            SolidColorBrush b;
            EggList.Clear();
            clsEgg eggs = new clsEgg();
            eggs.GetEggs();
            while (eggs.Read())
            {
                b = new SolidColorBrush((Color)ColorConverter.ConvertFromString(eggs.TextColor));
                // Each row's coordinates and sizes are divided by the DPI factors. The crack
                // rotations turn ±70 degrees about a point at half the egg's width and 93% of its
                // height.
                EggList.Add(new EggData()
                {
                    EggID = eggs.EggID,
                    EggColor = eggs.EggColor,
                    EggLeft = eggs.EggLeft / App.DpiWidthFactor,
                    EggTop = eggs.EggTop / App.DpiHeightFactor,
                    EggWidth = eggs.EggWidth / App.DpiWidthFactor,
                    Text = eggs.Text,
                    mFontName = eggs.FontName,
                    FontSize = eggs.FontSize / App.DpiWidthFactor,
                    FontBold = eggs.FontBold,
                    FontItalic = eggs.FontItalic,
                    TextColor = eggs.TextColor,
                    brushTextColor = b,
                    TextDirection = eggs.TextDirection,
                    Picture = eggs.Picture,
                    PictureLeft = eggs.PictureLeft / App.DpiWidthFactor,
                    PictureTop = eggs.PictureTop / App.DpiHeightFactor,
                    PictureScale = eggs.PictureScale / App.DpiWidthFactor,
                    crazeRotateTransformLeft = new RotateTransform(-70,
                                            eggs.EggWidth / 2.0D / App.DpiWidthFactor,
                                            eggs.EggHeight * 0.93 / App.DpiHeightFactor),
                    crazeRotateTransformRight = new RotateTransform(70,
                                    eggs.EggWidth / 2.0D / App.DpiWidthFactor,
                                    eggs.EggHeight * 0.93 / App.DpiHeightFactor),
                    prizeSB = new Storyboard(),
                    Enabled = true
                });
            }
            eggs.CloseDataReader();

            for (int i = 0; i < EggList.Count; i++)
            {
                Image img = new Image();
                img.Name = "imgEgg" + i.ToString();
                cvBack.Children.Add(img);
                // The name is registered in cvBack's namescope. RegisterName throws on a name that
                // is already registered, so these imgEggN names must not already exist there.
                cvBack.RegisterName(img.Name, img);
                img.MouseLeftButtonDown += new MouseButtonEventHandler(imgEgg_MouseLeftButtonDown);
                DoDrawEgg(i);
                Canvas.SetLeft(img, EggList[i].EggLeft);
                Canvas.SetTop(img, EggList[i].EggTop);
                // Earlier eggs get a higher ZIndex and draw on top. For example, egg 0 gets 100
                // and egg 3 gets 97.
                EggList[i].ZIndex = 100 - i;
                Panel.SetZIndex(img, 100 - i);
            }
        }        
        #endregion 系统读写
    }
}
