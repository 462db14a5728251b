/*
 * Handles a click on an egg image: it checks that drawing is allowed and the egg is unused, locks
 * further clicks, plays a click sound and a short swing animation on imgCuizi, then runs the
 * effect chosen by mintZadanEffect. In the shrink effect, the end of the width animation calls
 * daZadan_Completed, which swaps the egg image's source for the next prize picture, grows it to
 * the window's centre and starts prizeTimer. When that storyboard completes, daPrize_Completed
 * uses mintResetMode to either start the next-draw timer, set mblnDrawFinished, or start the reset
 * timer. mintEggIndex carries the clicked egg through these callbacks, and -1 means no egg is
 * active.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace EggLottery
{
    /// <summary>
    /// frmLottery.xaml 的交互逻辑
    /// </summary>
    public partial class frmLottery : Window
    {
        /// <summary>
        /// 崔子摇头的过场动画
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "EggLottery.frmLottery.DoCuiziAnimation():System.Void")]
        private void DoCuiziAnimation()
        {
            RotateTransform objRotateTransform = null;
            Duration objDuration;
            DoubleAnimation daCuizi;

            objRotateTransform = new RotateTransform();
            // Owner is cast to MainWindow, so this window must be owned by a MainWindow or the
            // cast throws.
            InvokeSoundPlayClick((MainWindow)Owner, null, null);

            objDuration = new Duration(TimeSpan.FromSeconds(0.1d));
            // Rotates from 0 to -30 degrees in 0.1 s; with AutoReverse it swings back to 0, so one
            // swing takes 0.2 s in total.
            daCuizi = new DoubleAnimation(0, -30, objDuration);
            // 必须添加一个回调函数，当动画完成时来确定下一步做什么
            daCuizi.Completed += daCuizi_Completed;
            // A ratio of 1 makes the whole forward swing decelerate, so it starts fast and eases
            // out at -30 degrees.
            daCuizi.DecelerationRatio = 1d;
            daCuizi.AutoReverse = true;

            // An origin of (1,1) pivots the rotation on the image's bottom-right corner.
            imgCuizi.RenderTransformOrigin = new Point(1, 1);
            // A fresh RotateTransform is assigned on every call, so each swing starts from angle 0
            // whatever the previous state was.
            imgCuizi.RenderTransform = objRotateTransform;
            objRotateTransform.BeginAnimation(RotateTransform.AngleProperty, daCuizi);
        }

        /// <summary>
        /// 摇头过场动画完成后的处理
        /// </summary>
        private void daCuizi_Completed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "EggLottery.frmLottery.imgEgg_MouseLeftButtonDown(System.Object,System.Windows.Input.MouseButtonEventArgs):System.Void")]
        private void imgEgg_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            string eggName;

            // no longer available for press
            if (!mblnDrawEnabled)
            {
                return;
            }

            if (mblnLotteryFinished)
            {
                return;
            }

            eggName = ((Image)sender).Name;
            // Egg images are expected to be named "imgEgg" plus an index; Substring(6) skips those
            // six characters, so "imgEgg3" gives 3. A non-numeric suffix makes int.Parse throw.
            mintEggIndex = int.Parse(eggName.Substring(6));

            // 该蛋已被抽过
            if (!IsEggEnabled(EggList[mintEggIndex]))
            {
                return;
            }

            // Drawing is locked and the egg disabled before any animation starts, so clicks during
            // the animation return at the first check.
            mblnDrawEnabled = false;
            SetEggEnabled(EggList[mintEggIndex], false);

            DoCuiziAnimation();
            mblnDrawFinished = false;
            // A Z-index of 200 lifts this egg above the others, so the prize picture that grows
            // from it is drawn on top.
            Panel.SetZIndex((Image)sender, 200);

            // 0, 1 and 2 pick the three effects; any other value plays no effect.
            switch (mintZadanEffect)
            {
                case 0:
                    DoDrawEggCraze(mintEggIndex);
                    break;
                case 1:
                    DoDrawEggSuoxiao(mintEggIndex);
                    break;
                case 2:
                    DoDrawEggFragment(mintEggIndex);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 蛋缩小动画
        /// </summary>
        /// <param name="eggIndex">蛋编号，0起始</param>
        private void DoDrawEggSuoxiao(int eggIndex)
        {
            // mdblZadanTransferSpeed is used directly as the duration in seconds, so a larger
            // value gives a slower shrink.
            Duration dt = new Duration(TimeSpan.FromSeconds(mdblZadanTransferSpeed));
            DoubleAnimation daeggWidth = new DoubleAnimation();
            DoubleAnimation daeggLeft = new DoubleAnimation();
            DoubleAnimation daeggTop = new DoubleAnimation();
            // 必须添加一个回调函数，当动画完成时来确定下一步做什么
            daeggWidth.Completed += daZadan_Completed;

            Storyboard sbZadan = new Storyboard();
            sbZadan.Children.Add(daeggWidth);
            sbZadan.Children.Add(daeggLeft);
            sbZadan.Children.Add(daeggTop);

            Image imgEgg = cvBack.FindName("imgEgg" + eggIndex.ToString()) as Image;
            if (imgEgg == null)
            {
                // Returning here means Begin is never called, so the completion handler and the
                // prize stage do not run for this click.
                return;
            }

            daeggWidth.From = EggList[eggIndex].EggWidth;
            daeggWidth.To = 0;
            daeggWidth.Duration = dt;

            daeggLeft.From = EggList[eggIndex].EggLeft;
            // Moving Left by half the width keeps the shrinking image centred horizontally; Left
            // 100 and Width 80 end at Left 140 with width 0.
            daeggLeft.To = EggList[eggIndex].EggLeft + EggList[eggIndex].EggWidth / 2;
            daeggLeft.Duration = dt;

            daeggTop.From = EggList[eggIndex].EggTop;
            // The image collapses toward a point 93% of the way down the egg; Top 50 and Height
            // 120 end at Top 161.6.
            daeggTop.To = EggList[eggIndex].EggTop + EggList[eggIndex].EggHeight * 0.93;
            daeggTop.Duration = dt;

            Storyboard.SetTarget(daeggWidth, imgEgg);
            Storyboard.SetTarget(daeggLeft, imgEgg);
            Storyboard.SetTarget(daeggTop, imgEgg);

            Storyboard.SetTargetProperty(daeggWidth, new PropertyPath("Width"));
            Storyboard.SetTargetProperty(daeggLeft, new PropertyPath("(Canvas.Left)"));
            Storyboard.SetTargetProperty(daeggTop, new PropertyPath("(Canvas.Top)"));

            sbZadan.Begin();
        }

        /// <summary>
        /// 预定効果完成後的动画。
        /// </summary>
        private void daZadan_Completed(object sender, EventArgs e)
        {
            Object eggObj = null;
            Image imgEgg;
            Storyboard sbPrize;
            Duration dt;
            DoubleAnimation daPrizePictureTop;
            DoubleAnimation daPrizePictureLeft;
            DoubleAnimation daPrizePictureWidth;

            // The egg is found again through mintEggIndex, which the click handler set, not
            // through sender.
            eggObj = cvBack.FindName("imgEgg" + mintEggIndex.ToString());

            imgEgg = eggObj as Image;
            if (imgEgg == null)
            {
                return;
            }

            imgEgg.Source = PrizeList[NextPrize].Picture;
            mbiPrizePicture = PrizeList[NextPrize].Picture;

            // The duration falls as mdblPrizeTransferSpeed rises; a speed of 4.1 gives 5.1 - 4.1 =
            // 1 second.
            dt = new Duration(TimeSpan.FromSeconds(5.1d - mdblPrizeTransferSpeed));
            daPrizePictureWidth = new DoubleAnimation();
            daPrizePictureLeft = new DoubleAnimation();
            daPrizePictureTop = new DoubleAnimation();

            // The three animations are added to the storyboard returned by GetEggPrizeStoryboard,
            // and its Completed event drives the reset decision.
            sbPrize = GetEggPrizeStoryboard(EggList[mintEggIndex]);
            // 必须添加一个回调函数，当动画完成时来确定下一步做什么
            sbPrize.Completed += daPrize_Completed;
            sbPrize.Children.Add(daPrizePictureWidth);
            sbPrize.Children.Add(daPrizePictureLeft);
            sbPrize.Children.Add(daPrizePictureTop);

            mblnAllowPressSpecialKey = false;
            prizeTimer.Start();

            daPrizePictureWidth.From = 0;
            // Compares the window's aspect ratio with the picture's to choose the limiting side.
            // For a 1000x800 window (1.25), a 400x200 picture (2.0) and a max size of 0.8, the
            // picture is wider, so width = 1000 * 0.8 = 800; otherwise width = height limit times
            // the picture's aspect.
            if ((ActualWidth / ActualHeight) < ((double)mbiPrizePicture.PixelWidth / mbiPrizePicture.PixelHeight))
            {
                daPrizePictureWidth.To = ActualWidth * mdblPrizePictureMaxSize;
            }
            else
            {
                daPrizePictureWidth.To = ActualHeight * mdblPrizePictureMaxSize * ((double)mbiPrizePicture.PixelWidth / mbiPrizePicture.PixelHeight);
            }
            daPrizePictureWidth.Duration = dt;

            // Starts from the point where the shrink animation ended, so the picture appears to
            // emerge from the collapsed egg.
            daPrizePictureLeft.From = EggList[mintEggIndex].EggLeft + EggList[mintEggIndex].EggWidth / 2;
            daPrizePictureLeft.To = (ActualWidth - daPrizePictureWidth.To) / 2;
            daPrizePictureLeft.Duration = dt;

            daPrizePictureTop.From = EggList[mintEggIndex].EggTop + EggList[mintEggIndex].EggHeight * 0.93;
            // The final height is the width divided by the picture's aspect. In the example above,
            // 800 / 2 = 400, so Top = (800 - 400) / 2 = 200, which centres the picture vertically.
            daPrizePictureTop.To = (ActualHeight - daPrizePictureWidth.To * (double)mbiPrizePicture.PixelHeight / mbiPrizePicture.PixelWidth) / 2;
            daPrizePictureTop.Duration = dt;

            Storyboard.SetTarget(daPrizePictureWidth, imgEgg);
            Storyboard.SetTarget(daPrizePictureLeft, imgEgg);
            Storyboard.SetTarget(daPrizePictureTop, imgEgg);

            Storyboard.SetTargetProperty(daPrizePictureWidth, new PropertyPath("Width"));
            Storyboard.SetTargetProperty(daPrizePictureLeft, new PropertyPath("(Canvas.Left)"));
            Storyboard.SetTargetProperty(daPrizePictureTop, new PropertyPath("(Canvas.Top)"));

            // Passing true makes the storyboard controllable through imgEgg.
            sbPrize.Begin(imgEgg, true);
        }

        /// <summary>
        /// 中奖图标结束动画后
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Scope = "member", Target = "EggLottery.frmLottery.daPrize_Completed(System.Object,System.EventArgs):System.Void")]
        private void daPrize_Completed(object sender, EventArgs e)
        {
            bool blnEggLeft;
            int intLeft;

            // mintEggIndex is -1 once a reset has been scheduled, so any later completions do
            // nothing.
            if (mintEggIndex == -1)
            {
                return;
            }

            // 统计动画播放次数
            mintPrizeStoryBoardCompletedTimes++;
            // Of each pair of completions only the first goes on; the second resets the counter to
            // 0 and returns.
            if (mintPrizeStoryBoardCompletedTimes == 2)
            {
                mintPrizeStoryBoardCompletedTimes = 0;
                return;
            }

            // Mode 0 continues while any egg remains and resets once all are used, mode 1 resets
            // after every draw, and mode 2 always continues.
            switch (mintResetMode)
            {
                case 0:
                    blnEggLeft = false;
                    // The scan stops at the first enabled egg; if every egg is used, blnEggLeft
                    // stays false.
                    for (intLeft = 0; intLeft < EggList.Count; intLeft++)
                    {
                        if (IsEggEnabled(EggList[intLeft]))
                        {
                            blnEggLeft = true;
                            break;
                        }
                    }

                    if (blnEggLeft)
                    {
                        // Draw control mode 0 starts the next draw from a timer whose start time
                        // is recorded; other modes only set mblnDrawFinished.
                        if (mintDrawControlMode == 0)
                        {
                            nextDrawTimerStart = DateTime.Now;
                            nextDrawTimer.Start();
                        }
                        else
                        {
                            mblnDrawFinished = true;
                        }
                    }
                    else
                    {
                        // The egg index is cleared before the reset timer starts, so the guard at
                        // the top ignores later completions.
                        mintEggIndex = -1;
                        resetTimerStart = DateTime.Now;
                        resetTimer.Start();
                    }
                    break;
                case 1:
                    // Mode 1 also keeps drawing locked until the reset.
                    mblnDrawEnabled = false;
                    mintEggIndex = -1;
                    resetTimerStart = DateTime.Now;
                    resetTimer.Start();
                    break;
                case 2:
                    if (mintDrawControlMode == 0)
                    {
                        nextDrawTimerStart = DateTime.Now;
                        nextDrawTimer.Start();
                    }
                    else
                    {
                        mblnDrawFinished = true;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
