/*
 * Handles the egg list commands: delete, copy, move up or down in layer order, and redraw after a
 * font size or text direction change. Each EggList row is paired with an Image on the canvas
 * cvBack, registered under "imgEgg" plus the row index. Its ZIndex is 100 minus that index, so
 * earlier rows draw on top. Commands that change the list keep this pairing by renaming images and
 * then calling DoReOrderEgg. mblnLoading is raised around programmatic grid changes so the edit
 * handlers ignore them, and mblnDataChanged marks unsaved edits.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.Printing;

namespace EggLottery
{
    public partial class  MainWindow : Window
    {
        // 刪除鸡蛋
        private void bEggDelete_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Removes the focused egg and its canvas image. It refuses when only one egg remains
            // or no row is focused, and asks for confirmation first.
            if (EggList.Count == 1)
            {
                MessageBox.Show("至少要有一筆鸡蛋設定！", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (tvEgg.FocusedRowHandle < 0)
            {
                MessageBox.Show("請選擇一筆鸡蛋設定！", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            if (MessageBox.Show("您確定要刪除這筆鸡蛋？", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            // The name is unregistered as well as the image removed, so the name scope stops
            // resolving it and DoReOrderEgg can give that name to the next image.
            if (cvBack.FindName("imgEgg" + tvEgg.FocusedRowHandle.ToString()) is Image objImage)
            {
                cvBack.Children.Remove(objImage);
                cvBack.UnregisterName("imgEgg" + tvEgg.FocusedRowHandle.ToString());
            }
            // Raised so edit handlers fired while the grid deletes and refreshes the row return
            // early.
            mblnLoading = true;
            tvEgg.DeleteRow(tvEgg.FocusedRowHandle);

            // Example: with three eggs, deleting row 1 leaves imgEgg0 and imgEgg2. DoReOrderEgg
            // renames imgEgg2 to imgEgg1 and gives it ZIndex 99.
            DoReOrderEgg();
            gridEgg.RefreshData();

            mblnLoading = false;
            tvEgg.DataControl.CurrentColumn = gridEgg.Columns["Text"];
            DoUpdateEggs();
            mblnDataChanged = true;
        }

        // 複製鸡蛋
        private void bEggCopy_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // EggID is Count + 1 taken before the add, so the copy gets the next 1-based ID and
            // sits at the new last index.
            EggList.Add(new EggData
            {
                EggID = Convert.ToInt32(EggList.Count + 1),
                EggLeft = EggList[tvEgg.FocusedRowHandle].EggLeft,
                EggTop = EggList[tvEgg.FocusedRowHandle].EggTop,
                EggWidth = EggList[tvEgg.FocusedRowHandle].EggWidth,
                EggColor = EggList[tvEgg.FocusedRowHandle].EggColor,
                Text = EggList[tvEgg.FocusedRowHandle].Text,
                mFontName = EggList[tvEgg.FocusedRowHandle].mFontName,
                FontSize = EggList[tvEgg.FocusedRowHandle].FontSize,
                FontItalic = EggList[tvEgg.FocusedRowHandle].FontItalic,
                FontBold = EggList[tvEgg.FocusedRowHandle].FontBold,
                TextColor = EggList[tvEgg.FocusedRowHandle].TextColor,
                brushTextColor = EggList[tvEgg.FocusedRowHandle].brushTextColor,
                TextDirection = EggList[tvEgg.FocusedRowHandle].TextDirection,
                Picture = EggList[tvEgg.FocusedRowHandle].Picture,
                PictureLeft = EggList[tvEgg.FocusedRowHandle].PictureLeft,
                PictureTop = EggList[tvEgg.FocusedRowHandle].PictureTop,
                PictureScale = EggList[tvEgg.FocusedRowHandle].PictureScale,
                Egg = EggList[tvEgg.FocusedRowHandle].Egg
            });

            // 建立新鸡蛋的 Image 物件並放到畫布上
            Image destImgObj = new Image();
            // The new image is named for the copy's row index and registered before DoDrawEgg is
            // called for that last row.
            destImgObj.Name = "imgEgg" + (EggList.Count - 1).ToString();
            cvBack.Children.Add(destImgObj);
            cvBack.RegisterName(destImgObj.Name, destImgObj);
            DoDrawEgg(EggList.Count - 1);
            // The copy is placed at the source egg's position. ZIndex 100 minus the last index
            // puts it under every existing egg.
            Canvas.SetLeft(destImgObj, EggList[tvEgg.FocusedRowHandle].EggLeft);
            Canvas.SetTop(destImgObj, EggList[tvEgg.FocusedRowHandle].EggTop);
            Canvas.SetZIndex(destImgObj, 100 - (EggList.Count - 1));

            DoUpdateEggs();
            mblnDataChanged = true;
        }

        // 上移鸡蛋
        private void bEggUp_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Swaps the focused egg with the row above it, moving it one layer toward the top. Row
            // 0 cannot move up.
            if (tvEgg.FocusedRowHandle < 0)
            {
                MessageBox.Show("請選擇一筆鸡蛋設定！", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (tvEgg.FocusedRowHandle == 0)
            {
                MessageBox.Show("該鸡蛋已處於圖層最上層！", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The focused index is kept in a local and used for every name built below.
            int FocusedRowHandle = tvEgg.FocusedRowHandle;
            object objImage;
            tvEgg.DataControl.CurrentColumn = gridEgg.Columns["Text"];
            EggData dataTemp = EggList[FocusedRowHandle - 1];
            mblnLoading = true;
            // Swaps the two list entries while mblnLoading keeps the edit handlers quiet.
            EggList[FocusedRowHandle - 1] = EggList[FocusedRowHandle];
            EggList[FocusedRowHandle] = dataTemp;

            // 交換兩個影像的名稱
            objImage = cvBack.FindName("imgEgg" + (FocusedRowHandle - 1).ToString());
            // The names pass through "ImageTemp" because two images cannot hold the same
            // registered name at once, and registering a name that is already taken throws. The
            // steps are: the image above becomes ImageTemp, the current image takes the name
            // above, and ImageTemp takes the current name.
            if (objImage is Image imageAbove)
            {
                cvBack.UnregisterName("imgEgg" + (FocusedRowHandle - 1).ToString());
                imageAbove.Name = "ImageTemp";
                cvBack.RegisterName(imageAbove.Name, imageAbove);
            }
            objImage = cvBack.FindName("imgEgg" + FocusedRowHandle.ToString());
            if (objImage is Image imageCurrent)
            {
                cvBack.UnregisterName("imgEgg" + FocusedRowHandle.ToString());
                imageCurrent.Name = "imgEgg" + (FocusedRowHandle - 1).ToString();
                cvBack.RegisterName(imageCurrent.Name, imageCurrent);
            }
            objImage = cvBack.FindName("ImageTemp");
            if (objImage is Image imageTemp)
            {
                cvBack.UnregisterName("ImageTemp");
                imageTemp.Name = "imgEgg" + FocusedRowHandle.ToString();
                cvBack.RegisterName(imageTemp.Name, imageTemp);
            }

            // The focus tracker follows the moved egg to its new row.
            mintFocusedRowEgg = FocusedRowHandle - 1;
            mblnLoading = false;
            // The layer order changes only here, when DoReOrderEgg sets 100 minus the index on
            // each renamed image.
            DoReOrderEgg();
            DoUpdateEggs();
            mblnDataChanged = true;
        }

        // 下移鸡蛋
        private void bEggDown_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Mirror of the move-up command: swaps the egg with the row below, moving it one layer
            // down. The last row cannot move down.
            if (tvEgg.FocusedRowHandle < 0)
            {
                MessageBox.Show("請選擇一筆鸡蛋設定！", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            if (tvEgg.FocusedRowHandle == EggList.Count - 1)
            {
                MessageBox.Show("該鸡蛋已處於圖層最下層！", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            int FocusedRowHandle = tvEgg.FocusedRowHandle;
            object objImage;
            tvEgg.DataControl.CurrentColumn = gridEgg.Columns["Text"];
            EggData dataTemp = EggList[FocusedRowHandle + 1];
            mblnLoading = true;
            EggList[FocusedRowHandle + 1] = EggList[FocusedRowHandle];
            EggList[FocusedRowHandle] = dataTemp;

            // 交換兩個影像的名稱
            objImage = cvBack.FindName("imgEgg" + (FocusedRowHandle + 1).ToString());
            // Same three-step rename through "ImageTemp", using the row below in place of the row
            // above.
            if (objImage is Image imageBelow)
            {
                cvBack.UnregisterName("imgEgg" + (FocusedRowHandle + 1).ToString());
                imageBelow.Name = "ImageTemp";
                cvBack.RegisterName(imageBelow.Name, imageBelow);
            }
            objImage = cvBack.FindName("imgEgg" + FocusedRowHandle.ToString());
            if (objImage is Image imageCurrent)
            {
                cvBack.UnregisterName("imgEgg" + FocusedRowHandle.ToString());
                imageCurrent.Name = "imgEgg" + (FocusedRowHandle + 1).ToString();
                cvBack.RegisterName(imageCurrent.Name, imageCurrent);
            }
            objImage = cvBack.FindName("ImageTemp");
            if (objImage is Image imageTemp)
            {
                cvBack.UnregisterName("ImageTemp");
                imageTemp.Name = "imgEgg" + FocusedRowHandle.ToString();
                cvBack.RegisterName(imageTemp.Name, imageTemp);
            }

            // Keeps mintFocusedRowEgg on the egg's new row.
            mintFocusedRowEgg = FocusedRowHandle + 1;
            mblnLoading = false;
            DoReOrderEgg();
            DoUpdateEggs();
            mblnDataChanged = true;
        }

        // 重排鸡蛋識別碼、影像名稱與 ZIndex
        private void DoReOrderEgg()
        {
            // Sets each EggID to its index + 1. For each index i, it takes the first image named
            // imgEgg j, with j from i up to 99, renames it imgEgg i and sets its ZIndex to 100 -
            // i. Starting at j = i works because images for lower indices already carry their
            // final names. Names from imgEgg100 upward are never searched.
            int i, j;
            object objImage;

            for (i = 0; i < EggList.Count; i++)
            {
                EggList[i].EggID = i + 1;
                // 找出下一個影像，改名為 Image + i，並依序設定 ZIndex
                for (j = i; j < 100; j++)
                {
                    objImage = cvBack.FindName("imgEgg" + j.ToString());
                    if (objImage is Image imageToChange)
                    {
                        cvBack.UnregisterName("imgEgg" + j.ToString());
                        // When j equals i, the image is unregistered and registered again under
                        // the same name, so only its ZIndex really changes.
                        imageToChange.Name = "imgEgg" + i.ToString();
                        cvBack.RegisterName(imageToChange.Name, imageToChange);
                        Panel.SetZIndex(imageToChange, 100 - i);
                        break;
                    }
                }
            }
        }

        // 移動鸡蛋動作
        private void bEggMove_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // Marks the egg as the move target and reuses the shared move tool handler, passing
            // null arguments.
            destObj = DestObj.Egg;
            bToolsMove_ItemClick(null, null);
        }

        // 更新鸡蛋表格
        private void DoUpdateEggs()
        {
            // Refreshes only the grid. Canvas images are redrawn separately through DoDrawEgg.
            gridEgg.RefreshData();
        }

        // 修改鸡蛋文字大小
        private void EggTextFontSize_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Ignores changes made while mblnLoading is set, and ignores them when
            // mintFocusedRowEgg holds no row. Otherwise it refreshes the grid, redraws only that
            // egg and marks the data changed.
            if (mblnLoading)
            {
                return;
            }

            if (mintFocusedRowEgg >= 0)
            {
                DoUpdateEggs();
            }
            else
            {
                return;
            }

            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }

        // 調整鸡蛋的字向
        private void TextEggDirection_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Same flow as the font size handler, applied to text direction.
            if (mblnLoading)
            {
                return;
            }

            if (mintFocusedRowEgg >= 0)
            {
                DoUpdateEggs();
            }
            else
            {
                return;
            }

            DoDrawEgg(mintFocusedRowEgg);
            mblnDataChanged = true;
        }
    }
}
