/*
 * Handles the main window's tool buttons and options, and redraws the background canvas. The move
 * and rotate handlers first clear the axis mode. They then set the slider ranges and current
 * values from the focused egg or text row, set axisMode and dock the mode and axis panels around
 * panEgg. Zoom clamps a new scale into 0.1 to 5 and writes it to bScaleSlider. Window-size and
 * reset-key edits set mblnDataChanged unless mblnLoading is true. DoDrawBack combines the picture,
 * an optional video, rotated text items and, for some license types, a caption into one drawing
 * that imgBack shows.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Drawing.Imaging;
using System.Printing;
using System.Globalization;
using DevExpress.Xpf.Docking;
using System.Xml.Serialization;
using System.IO;
using System.Drawing.Text;
using System.Windows.Interop;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Layout.Core;


using DevExpress.Xpf.LayoutControl;
using System.Data.SQLite;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Media3D;
using System.Windows.Markup;

namespace EggLottery
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        private void bToolsMove_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hiding the axis and setting the mode to None first means an early return below
            // leaves no axis mode active.
            DoHideAxis();
            axisMode = AxisMode.None;

            // For any destObj other than Egg or Text, the sliders keep their earlier ranges and
            // values, but the mode still becomes Move.
            if (destObj == DestObj.Egg )
            {
                tbeXAxis.Minimum = 0;
                tbeXAxis.Maximum = cvBack.Width;
                tbeYAxis.Minimum = 0;
                tbeYAxis.Maximum = cvBack.Height;

                // With no focused row, the method returns before axisMode is set to Move, so the
                // panels are not shown by this handler.
                if (mintFocusedRowEgg < 0)
                {
                    return;
                }

                tbeXAxis.EditValue = GetEggDataLeft(EggList[mintFocusedRowEgg]);
                // The Y slider counts up from the bottom of the canvas: with a height of 600 and a
                // top of 150, the slider shows 450.
                tbeYAxis.EditValue = tbeYAxis.Maximum - GetEggDataTop(EggList[mintFocusedRowEgg]);
            }
            else if (destObj == DestObj.Text)
            {
                tbeXAxis.Minimum = 0;
                tbeXAxis.Maximum = cvBack.Width;
                tbeYAxis.Minimum = 0;
                tbeYAxis.Maximum = cvBack.Height;

                if (mintFocusedRowText < 0)
                {
                    return;
                }

                tbeXAxis.EditValue = GetBackTextLeft(BackTextList[mintFocusedRowText]);
                tbeYAxis.EditValue = tbeYAxis.Maximum - GetBackTextTop(BackTextList[mintFocusedRowText]);
            }

            axisMode = AxisMode.Move;
            panYAxis.Visibility = Visibility.Visible;
            panMode.Visibility = Visibility.Visible;
            panXAxis.Visibility = Visibility.Visible;

            // panMode is docked relative to panXAxis, so panXAxis must be docked next to panEgg
            // first.
            dockLayoutManager.DockController.Dock(panXAxis, panEgg, DockType.Right);
            dockLayoutManager.DockController.Dock(panMode, panXAxis, DockType.Left);
            dockLayoutManager.DockController.Dock(panYAxis, panEgg, DockType.Left);
            imgMode.Source = new BitmapImage(new Uri("/EggLottery;component/Resources/box-move.png", UriKind.Relative));
        }

        private void bToolsRotate_ItemClick(object sender, ItemClickEventArgs e)
        {
            DoHideAxis();
            axisMode = AxisMode.None;

            // Only text items get a rotation value. For eggs the slider is left unchanged, but the
            // mode still becomes Rotate.
            if (destObj == DestObj.Text)
            {
                tbeXAxis.Minimum = 0;
                // The slider holds the angle times ten, which allows tenth-of-a-degree steps: an
                // angle of 45.5 shows as 455.
                tbeXAxis.Maximum = 3600;

                if (mintFocusedRowText < 0)
                {
                    return;
                }

                tbeXAxis.EditValue = GetBackTextAngle(BackTextList[mintFocusedRowText]) * 10;
            }

            axisMode = AxisMode.Rotate;
            panMode.Visibility = Visibility.Visible;
            panXAxis.Visibility = Visibility.Visible;
            dockLayoutManager.DockController.Dock(panXAxis, panEgg, DockType.Right );
            dockLayoutManager.DockController.Dock(panMode, panXAxis, DockType.Left);
            imgMode.Source = new BitmapImage(new Uri("/EggLottery;component/Resources/ViewRotate.png", UriKind.Relative));
        }

        private void bToolsZoomIn_ItemClick(object sender, ItemClickEventArgs e)
        {
            Zoom(0.2);
        }

        private void bToolsZoomOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            Zoom(-0.2);
        }

        /// <summary>
        /// The step is added to the current canvasScale.ScaleX and clamped. For example, 4.9 + 0.2
        /// = 5.1 becomes 5, and 0.2 - 0.2 = 0 becomes 0.1. Only bScaleSlider is written here.
        /// </summary>
        private void Zoom(double factor)
        {
            double lngZoom;

            lngZoom = canvasScale.ScaleX + factor;

            if (lngZoom < 0.1)
            {
                lngZoom = 0.1;
            }
            if (lngZoom > 5)
                lngZoom = 5;

            bScaleSlider.EditValue = lngZoom;
        }

        private void bToolsOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmOptions objForm = new frmOptions();

            objForm.Owner = this;

            objForm.ShowDialog();

            // ShowDialog blocks until the options form closes, so settings are reloaded only after
            // the user is done with it.
            DoGetSettings();
        }

        private void bToolsReset_ItemClick(object sender, ItemClickEventArgs e)
        {
            DoHideAxis();
            axisMode = AxisMode.None;
        }

        private void chkFullScreen_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // In full-screen mode the position and size editors are locked to the origin and the
            // primary monitor size. Unchecking re-enables them but keeps those values.
            if (chkFullScreen.IsChecked == true)
            {
                sptWindowLeft.IsEnabled = false;
                sptWindowTop.IsEnabled = false;
                sptWindowWidth.IsEnabled = false;
                sptWindowHeight.IsEnabled = false;

                sptWindowLeft.EditValue = 0;
                sptWindowTop.EditValue = 0;

                sptWindowWidth.EditValue = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width;
                sptWindowHeight.EditValue = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height;
            }
            else
            {
                sptWindowLeft.IsEnabled = true;
                sptWindowTop.IsEnabled = true;
                sptWindowWidth.IsEnabled = true;
                sptWindowHeight.IsEnabled = true;
            }

               // Changes made while settings are being loaded are not counted as user edits.
               if (mblnLoading==true)
            {
                return;
            }

            mblnDataChanged = true;
        }

        private void cmbResetKey_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // The key is applied even during loading, so a loaded value takes effect. Only the
            // dirty flag is skipped.
            App.ResetKey = ParseKeyFromString(cmbResetKey.Text);

            if (mblnLoading == true)
            {
                return;
            }
            mblnDataChanged = true;
        }

        private void cmdApplyCanvasSize_Click(object sender, RoutedEventArgs e)
        {
            // The canvas takes its size from the window-size spinners and is then redrawn at that
            // size.
            cvBack.Width = (double)(sptWindowWidth.Value);
            cvBack.Height = (double)(sptWindowHeight.Value);

            DoDrawBack();
        }

        private void DoDrawBack()
        {
            bool lblnVideo = false;
            int j = BackTextList.Count;

            // Removing the handler before adding it keeps a single subscription, however often the
            // background is redrawn.
            mvideoPlayer.MediaEnded -= new EventHandler(videoPlayer_MediaEnded);
            mvideoPlayer.MediaEnded += new EventHandler(videoPlayer_MediaEnded);

            // With a missing file or empty path, nothing is opened and no video is drawn.
            if (File.Exists(mstrVideoFile))
            {
                lblnVideo = true;
                mvideoPlayer.Open(new Uri(mstrVideoFile));
                mvideoPlayer.Play();
            }

            System.Windows.Media.DrawingVisual lobjDrawingVisual = new System.Windows.Media.DrawingVisual();

            using (System.Windows.Media.DrawingContext lobjDrawingContext = lobjDrawingVisual.RenderOpen())
            {
                // The background picture is stretched to the full canvas size, whatever its own
                // aspect ratio.
                lobjDrawingContext.DrawImage(mpictureBack, new System.Windows.Rect(0, 0, cvBack.Width, cvBack.Height));

                int i;
                string pstrData;
                System.Windows.Media.FormattedText objText = null;
                Brush objBrush = null;
                double sngAddHeight;

                if (lblnVideo == true)
                {
                    // The video rectangle comes from the video spinners, independent of the canvas
                    // size.
                    lobjDrawingContext.DrawVideo(mvideoPlayer, new System.Windows.Rect((double)(sptVideoLeft.Value), (double)(sptVideoTop.Value), (double)(sptVideoWidth.Value), (double)(sptVideoHeight.Value)));
                }

                // A transparent rectangle covering the canvas keeps the drawing's bounds at least
                // as large as the canvas.
                lobjDrawingContext.DrawRectangle(System.Windows.Media.Brushes.Transparent, null, new System.Windows.Rect(0, 0, cvBack.Width, cvBack.Height));

                // Items are drawn from last to first, so earlier list entries are painted later
                // and appear on top.
                for (i = j - 1; i >= 0; i--)
                {
                    pstrData = (String)(GetBackTextContent(BackTextList[i]));

                    // A direction of 0 turns the content into vertical text before layout.
                    if (GetBackTextDirection(BackTextList[i]) == 0)
                    {
                        pstrData = (String)(ConvertToVerticalText(pstrData));
                    }

                    // The size of 32 given here is replaced by SetFontSize for the whole text.
                    objText = new System.Windows.Media.FormattedText(pstrData, new System.Globalization.CultureInfo("en-us"), System.Windows.FlowDirection.LeftToRight, new System.Windows.Media.Typeface((string)(GetBackTextFontName(BackTextList[i]))), 32, (System.Windows.Media.Brush)(GetBackTextBrush(BackTextList[i])));
                    objText.SetFontSize(GetBackTextFontSize(BackTextList[i]));

                    if (GetBackTextFontBold(BackTextList[i]) == true)
                    {
                        objText.SetFontWeight(FontWeights.Bold);
                    }

                    if (GetBackTextFontItalic(BackTextList[i]) == true)
                    {
                        objText.SetFontStyle(FontStyles.Italic);
                    }

                    // Each redraw also refreshes the item's own preview image through
                    // DoDrawSampleText.
                    SetBackTextImage(BackTextList[i], DoDrawSampleText(i));

                    // The pivot is the item's left and top, the same point the text is drawn from,
                    // so the text turns about its anchor corner.
                    System.Windows.Media.RotateTransform objRotateTransform = new System.Windows.Media.RotateTransform(GetBackTextAngle(BackTextList[i]), GetBackTextLeft(BackTextList[i]), GetBackTextTop(BackTextList[i]));

                    lobjDrawingContext.PushTransform(objRotateTransform);

                    lobjDrawingContext.DrawText(objText, new System.Windows.Point(GetBackTextLeft(BackTextList[i]), GetBackTextTop(BackTextList[i])));

                    // Popping the rotation before the next item keeps the transforms from
                    // stacking.
                    lobjDrawingContext.Pop();
                }

                // The caption is drawn when the license type is the enum's zero value or
                // TrialSpecial.
                if ((int)(GetLicenseType()) == 0 || GetLicenseType() == License_Type.TrialSpecial)
                {
                    Random objRandom = new Random();

                    // Next(100) % 3 gives 0, 1 or 2, which picks one of three fixed colors. For
                    // example, 47 gives 2, which selects the third color.
                    int intRan = objRandom.Next(100) % 3;

                    if (intRan == 0)
                    {
                        objBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#BE7D0D")));
                    }
                    else if (intRan == 1)
                    {
                        objBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#0063D3")));
                    }
                    else
                    {
                        objBrush = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)(System.Windows.Media.ColorConverter.ConvertFromString("#CB2ECB")));
                    }

                    System.Windows.Media.FormattedText objText3 = new System.Windows.Media.FormattedText(("Beuatiful Happy Life!"), new System.Globalization.CultureInfo("en-us"), System.Windows.FlowDirection.LeftToRight, new System.Windows.Media.Typeface("Verdana"), 30, objBrush);
                    objText3.SetFontWeight(FontWeights.Bold);
                    lobjDrawingContext.DrawText(objText3, new System.Windows.Point(10, 10));

                    // The second line is placed 12 units plus the first line's height below the
                    // top, so the two lines do not overlap.
                    sngAddHeight = objText3.Height;

                    System.Windows.Media.FormattedText objText2 = new System.Windows.Media.FormattedText(("Sample Company Inc."), new System.Globalization.CultureInfo("en-us"), System.Windows.FlowDirection.LeftToRight, new System.Windows.Media.Typeface("Verdana"), 24, objBrush);
                    objText2.SetFontWeight(FontWeights.Bold);
                    lobjDrawingContext.DrawText(objText2, new System.Windows.Point(10, 12 + (double)(sngAddHeight)));
                }
            }

            // The finished drawing is wrapped in a DrawingImage for imgBack. Any video in it is
            // drawn from mvideoPlayer, which was started above.
            imgBack.Source = (new DrawingImage(lobjDrawingVisual.Drawing));

         }
    }
}
