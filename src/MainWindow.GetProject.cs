/*
 * Loads the saved project settings into the main window's editors, its fields and the static App
 * values, and fills the voucher lookup lists. DoGetProject creates one project object, reads it,
 * copies each stored setting into a control through helper getters, and then closes the project
 * reader. A stored window width of -1, -2 or -3 picks a preset layout: the egg positions are
 * recomputed from the primary monitor size and saved back. DoGetVouchers rebuilds two parallel
 * lists of voucher ids and names, with a fixed entry at index 0.
 */
namespace EggLottery {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

        /// <summary>
        /// Every GetProject* call depends on the reader opened by Read, so all of them must come
        /// before CloseProjectReader near the end.
        /// </summary>
        void DoGetProject() {
            clsProject objProject = new clsProject();

            LoadProject(objProject);
            objProject.Read(true, true);
            // 密码
            App.Password = (string)GetProjectPassword(objProject);
            // 系统
            System.Drawing.Size objMonitorSize = GetPrimaryMonitorSize();
            double dblMonitorWidth = objMonitorSize.Width;
            objMonitorSize = GetPrimaryMonitorSize();
            double dblMonitorHeight = objMonitorSize.Height;

            // A negative window width is a layout selector, not a size. Each value rewrites the
            // stored egg positions from the current monitor size. Later, any width of zero or
            // below falls back to the monitor width.
            if (GetProjectWindowWidth(objProject) == -1d) {
                clsEgg objEgg = new clsEgg();
                LoadEgg(objEgg, 1);
                if (ReadEgg(objEgg)) {
                    // With a 1920x1080 monitor, egg 1 goes to left (1920-708)/2 = 606 and top
                    // (1080-650)/2 = 215. Egg 2 uses the same top and left 606+454 = 1060.
                    SetEggLeft(objEgg, (dblMonitorWidth - 708) / 2);
                    SetEggTop(objEgg, (dblMonitorHeight - 650) / 2);
                    SaveEgg(objEgg);
                }
                // The reader is closed whether or not ReadEgg found the egg, so the same clsEgg
                // object can be loaded again for the next egg number. An egg that is not found is
                // skipped without being saved.
                CloseEggReader(objEgg);

                LoadEgg(objEgg, 2);
                if (ReadEgg(objEgg)) {
                    SetEggLeft(objEgg, (dblMonitorWidth - 708) / 2 + 454);
                    SetEggTop(objEgg, (dblMonitorHeight - 650) / 2);
                    SaveEgg(objEgg);
                }
                CloseEggReader(objEgg);

                LoadEgg(objEgg, 3);
                if (ReadEgg(objEgg)) {
                    // Eggs 3 to 5 form a second row. With 1920x1080 their lefts are 510, 860 and
                    // 1210 and their top is 215+390 = 605.
                    SetEggLeft(objEgg, (dblMonitorWidth - 900) / 2);
                    SetEggTop(objEgg, (dblMonitorHeight - 650) / 2 + 390);
                    SaveEgg(objEgg);
                }
                CloseEggReader(objEgg);

                LoadEgg(objEgg, 4);
                if (ReadEgg(objEgg)) {
                    SetEggLeft(objEgg, (dblMonitorWidth - 900) / 2 + 350);
                    SetEggTop(objEgg, (dblMonitorHeight - 650) / 2 + 390);
                    SaveEgg(objEgg);
                }
                CloseEggReader(objEgg);

                LoadEgg(objEgg, 5);
                if (ReadEgg(objEgg)) {
                    SetEggLeft(objEgg, (dblMonitorWidth - 900) / 2 + 700);
                    SetEggTop(objEgg, (dblMonitorHeight - 650) / 2 + 390);
                    SaveEgg(objEgg);
                }
                CloseEggReader(objEgg);
            }
            else if (GetProjectWindowWidth(objProject) == -2d) {
                // This preset places three eggs: one centred on its own above two that share a row
                // 380 lower.
                clsEgg objEgg2 = new clsEgg();
                LoadEgg(objEgg2, 1);
                if (ReadEgg(objEgg2)) {
                    SetEggLeft(objEgg2, (dblMonitorWidth - 254) / 2);
                    SetEggTop(objEgg2, (dblMonitorHeight - 680) / 2);
                    SaveEgg(objEgg2);
                }
                CloseEggReader(objEgg2);

                LoadEgg(objEgg2, 2);
                if (ReadEgg(objEgg2)) {
                    SetEggLeft(objEgg2, (dblMonitorWidth - 662) / 2);
                    SetEggTop(objEgg2, (dblMonitorHeight - 680) / 2 + 380);
                    SaveEgg(objEgg2);
                }
                CloseEggReader(objEgg2);

                LoadEgg(objEgg2, 3);
                if (ReadEgg(objEgg2)) {
                    SetEggLeft(objEgg2, (dblMonitorWidth - 662) / 2 + 431);
                    SetEggTop(objEgg2, (dblMonitorHeight - 680) / 2 + 380);
                    SaveEgg(objEgg2);
                }
                CloseEggReader(objEgg2);
            }
            else if (GetProjectWindowWidth(objProject) == -3d) {
                // This preset places two eggs side by side. It also stretches the background video
                // editors to cover the whole monitor from 0,0.
                clsEgg objEgg3 = new clsEgg();
                LoadEgg(objEgg3, 1);
                if (ReadEgg(objEgg3)) {
                    SetEggLeft(objEgg3, (dblMonitorWidth - 950) / 2);
                    SetEggTop(objEgg3, (dblMonitorHeight - 488) / 2);
                    SaveEgg(objEgg3);
                }
                CloseEggReader(objEgg3);

                LoadEgg(objEgg3, 2);
                if (ReadEgg(objEgg3)) {
                    SetEggLeft(objEgg3, (dblMonitorWidth - 950) / 2 + 575);
                    SetEggTop(objEgg3, (dblMonitorHeight - 488) / 2);
                    SaveEgg(objEgg3);
                }
                CloseEggReader(objEgg3);

                // 背影视频
                SetEditValue(sptVideoLeft, 0);
                SetEditValue(sptVideoTop, 0);
                SetEditValue(sptVideoWidth, dblMonitorWidth);
                SetEditValue(sptVideoHeight, dblMonitorHeight);
            }
            else {
                // 背影视频
                SetEditValue(sptVideoLeft, GetProjectVideoLeft(objProject));
                SetEditValue(sptVideoTop, GetProjectVideoTop(objProject));
                SetEditValue(sptVideoWidth, GetProjectVideoWidth(objProject));
                SetEditValue(sptVideoHeight, GetProjectVideoHeight(objProject));
            }

            // 重置设置
            if (GetProjectResetMode(objProject) == 0) {
                optResetAll.IsChecked = true;
            }
            else if (GetProjectResetMode(objProject) == 1) {
                optResetOne.IsChecked = true;
            }
            else if (GetProjectResetMode(objProject) == 2) {
                optResetManually.IsChecked = true;
            }
            SetEditValue(sptResetWaitAll, GetProjectResetWaitAll(objProject));
            SetEditValue(sptResetWaitOne, GetProjectResetWaitOne(objProject));
            SetEditValue(cmbResetKey, GetProjectResetKey(objProject));
            // The key is parsed from the combo's text after the combo is set, so App.ResetKey
            // matches what the editor shows.
            App.ResetKey = ParseKeyFromString(GetTextEditText(cmbResetKey));

            // 窗口与背景
            if (GetProjectWindowWidth(objProject) > 0d) {
                SetElementWidth(cvBack, GetProjectWindowWidth(objProject));
            }
            else {
                SetElementWidth(cvBack, dblMonitorWidth);
            }
            // Only the width has the monitor fallback; the height is always the stored value, even
            // in the preset layouts.
            SetElementHeight(cvBack, GetProjectWindowHeight(objProject));
            SetEditValue(sptWindowLeft, GetProjectWindowLeft(objProject));
            SetEditValue(sptWindowTop, GetProjectWindowTop(objProject));
            if (GetProjectWindowWidth(objProject) > 0d) {
                SetEditValue(sptWindowWidth, GetProjectWindowWidth(objProject));
            }
            else {
                SetEditValue(sptWindowWidth, dblMonitorWidth);
            }
            SetEditValue(sptWindowHeight, GetProjectWindowHeight(objProject));
            chkFullScreen.IsChecked = GetProjectFullScreen(objProject);
            // The full-screen handler runs with null sender and args only when the box is checked.
            // The canvas-size handler that follows runs in every case, after the window spinners
            // are filled.
            if (chkFullScreen.IsChecked.Value) {
                chkFullScreen_EditValueChanged(null, null);
            }
            cmdApplyCanvasSize_Click(null, null);

            // 大背景
            SetPopupColor(BackColor, (System.Windows.Media.Color)ParseColorString(GetProjectBackColor(objProject)));
            mpictureBack = (System.Windows.Media.Imaging.BitmapImage)GetProjectBackPicture(objProject);
            // An empty stored music file name shows the fixed placeholder text instead of a blank.
            SetTextBlockText(BackMusicFile, GetStringLength(GetProjectBackMusicFile(objProject)) > 0 ? GetProjectBackMusicFile(objProject) : "我的中奖记录");
            SetLookUpSelectedIndex(cmbZadanSound, GetProjectZadanSound(objProject));

            // 砸蛋效果
            SetLookUpSelectedIndex(cmbZadanEffect, GetProjectZadanEffect(objProject));
            SetRangeValue(tbeZadanTransferSpeed, GetProjectZadanTransferSpeed(objProject));
            // 大奖图片
            SetRangeValue(tbePrizePictureMaxSize, GetProjectPrizePictureMaxSize(objProject));
            SetRangeValue(tbePrizeTransferSpeed, GetProjectPrizeTransferSpeed(objProject));

            // 开奖设置
            if (GetProjectDrawControlMode(objProject) == 0) {
                optDrawControlTime.IsChecked = true;
            }
            else if (GetProjectDrawControlMode(objProject) == 1) {
                optDrawControlKey.IsChecked = true;
            }
            SetEditValue(sptDrawControlTime, GetProjectDrawControlTime(objProject));
            SetEditValue(cmbDrawControlKey, GetProjectDrawControlKey(objProject));

            // 大奖图片
            SetLookUpSelectedIndex(cmbPrizePictureStayAlign, GetProjectPrizePictureStayAlign(objProject));
            chkHidePrizePicture.IsChecked = GetProjectHidePrizePicture(objProject);
            // Hiding the prize picture disables its alignment choice, so the two controls stay
            // consistent with the loaded flag.
            if (chkHidePrizePicture.IsChecked.Value) {
                SetElementEnabled(cmbPrizePictureStayAlign, false);
            }
            else {
                SetElementEnabled(cmbPrizePictureStayAlign, true);
            }

            // 锤子
            SetLookUpSelectedIndex(cmbCuiziType, GetProjectCuiziType(objProject));
            SetRangeValue(tbeCuiziScale, GetProjectCuiziScale(objProject));
            SetPopupColor(CuiziColor, (System.Windows.Media.Color)ParseColorString(GetProjectCuiziColor(objProject)));
            // The hammer preview is drawn from the values just placed in the editors. It is then
            // centred on a 200-unit box against cvBack's loaded size. A canvas 1920 wide gives a
            // left of 860.
            DoDrawCuizi(GetLookUpSelectedIndex(cmbCuiziType), GetRangeValue(tbeCuiziScale));
            SetCanvasLeft(imgCuiziPreview, (GetElementWidth(cvBack) - 200) / 2);
            SetCanvasTop(imgCuiziPreview, (GetElementHeight(cvBack) - 200) / 2);

            mstrBackMusicFile = (string)GetProjectTempMusicFile(objProject);
            mstrVideoFile = (string)GetProjectTempVideoFile(objProject);
            // Any new project field must be read above this line.
            CloseProjectReader(objProject);

            // Runs the reset handler last, after the reset radio buttons and wait times are
            // loaded.
            ResetRadioButton_Click(null, null);
        }

        /// <summary>
        /// Index i of VoucherIDList always pairs with index i of VoucherNameList, because both
        /// lists are cleared and appended together.
        /// </summary>
        public void DoGetVouchers() {
            ClearVoucherIds(VoucherIDList);
            ClearVoucherNames(VoucherNameList);
            // Id 0 with the fixed text is always the first entry. With no voucher records, it is
            // the only one.
            VoucherIDList.Add(0);
            VoucherNameList.Add("我的中奖记录");
            clsVoucher objVoucher = new clsVoucher();
            LoadVouchers(objVoucher);
            // Reads records until ReadVoucher returns false. The reader is closed after the loop.
            while (ReadVoucher(objVoucher)) {
                VoucherIDList.Add(GetVoucherId(objVoucher));
                VoucherNameList.Add((string)GetVoucherName(objVoucher));
            }
            CloseVoucherReader(objVoucher);
        }
    }
}
