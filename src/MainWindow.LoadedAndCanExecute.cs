/*
 * Supplies the main window's command-enable rules and its load and close handling. The CanExecute
 * handlers decide whether the move, copy, add and delete commands on the prize, background text
 * and egg grids are available, using the focused row and the size of each list, which may hold up
 * to 100 entries. On load the window checks the license type and may hide toolbar items or end a
 * hire license. It then loads sound streams, binds the three grids to their lists, seeds the
 * voucher lists, and opens a project or offers the samples dialog. On close it frees the eight GC
 * handles and closes any open project connection.
 */
#pragma warning disable 1591

namespace EggLottery {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {
        #pragma warning restore 1591
        
        
        /// <summary>
        /// Row 0 cannot move up, and a handle below zero also fails the test.
        /// </summary>
        private void PrizeMoveUpCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvPrize.FocusedRowHandle > 0;
        }
        
        private void PrizeMoveDownCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            // The last row cannot move down. With 5 prizes, handles 0 to 3 pass, while handle 4
            // and negative handles fail.
            e.CanExecute = tvPrize.FocusedRowHandle >= 0 && tvPrize.FocusedRowHandle < PrizeList.Count - 1;
        }
        
        private void PrizeAddCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            // Adding is allowed only while the list holds fewer than 100 entries; the text and egg
            // lists below use the same limit.
            e.CanExecute = PrizeList.Count < 100;
        }
        
        private void TextDeleteCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            // Delete depends only on the list being non-empty, not on a focused row.
            e.CanExecute = BackTextList.Count > 0;
        }
        
        private void TextCopyCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            // Copy needs a focused source row and room under the 100-entry limit, so with 100
            // texts it stays disabled even when a row has focus.
            e.CanExecute = tvText.FocusedRowHandle >= 0 && BackTextList.Count < 100;
        }
        
        private void TextMoveUpCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvText.FocusedRowHandle > 0;
        }
        
        private void TextMoveDownCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvText.FocusedRowHandle >= 0 && tvText.FocusedRowHandle < BackTextList.Count - 1;
        }
        
        private void TextAddCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = BackTextList.Count < 100;
        }
        
        private void TextMoveCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            // Move and rotate only need a focused row and do not depend on the list size.
            e.CanExecute = tvText.FocusedRowHandle >= 0;
        }
        
        private void TextRotateCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvText.FocusedRowHandle >= 0;
        }
        
        private void EggDeleteCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = EggList.Count > 0;
        }
        
        private void EggCopyCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvEgg.FocusedRowHandle >= 0 && EggList.Count < 100;
        }
        
        private void EggMoveUpCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvEgg.FocusedRowHandle > 0;
        }
        
        private void EggMoveDownCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvEgg.FocusedRowHandle >= 0 && tvEgg.FocusedRowHandle < EggList.Count - 1;
        }
        
        private void EggAddCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = EggList.Count < 100;
        }
        
        private void EggMoveCanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e){
            e.CanExecute = tvEgg.FocusedRowHandle >= 0;
        }
        
        /// <summary>
        /// Hides the file commands and the tools item so that no project can be created, opened,
        /// saved or started. Unlike DoHireExpire, it leaves the activation item visible.
        /// </summary>
        private void DoDisableBarButtons() {
            bFileSave.IsVisible = false;
            bFileVouchers.IsVisible = false;
            bFileSamples.IsVisible = false;
            bFilePassword.IsVisible = false;
            bFileStart.IsVisible = false;
            bFileNew.IsVisible = false;
            bFileOpen.IsVisible = false;
            bFileRecord.IsVisible = false;
            bFileAdvancedPrize.IsVisible = false;
            bsTools.IsVisible = false;
        }
        
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            System.Windows.PresentationSource vSource;
            System.Windows.Media.Matrix vMatrix;
            int vCounter;
            int vLevel;
            
            // A command-line run keeps the window hidden here, but the final check on
            // ConnectionProject can still show it.
            if ((App.Commandline_Run == true))
            {
                this.Hide();
            }
            else
            {
                this.Show();
            }
            // The trial notice is skipped when the command line suppresses the splash.
            if (((GetLicenseType() == License_Type.Trial) 
                        || (GetLicenseType() == License_Type.TrialSpecial)))
            {
                if ((App.Commandline_NoSplash == false))
                {
                    ShowMessageBox(BoxInt(34456), App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
            }
            // An unregistered shareware copy loses the file commands and goes straight into the
            // activation handler, which is called with null arguments.
            if ((GetLicenseType() == License_Type.Shareware))
            {
                if ((App.Registered == false))
                {
                    DoDisableBarButtons();
                    bHelpActivate_ItemClick(null, null);
                }
            }
            // M11 and M22 of the device transform are the horizontal and vertical scale factors;
            // for example, 120 DPI gives 1.25. When there is no presentation source, the factors
            // keep their previous values.
            vSource = System.Windows.PresentationSource.FromVisual(this);
            if ((vSource != null))
            {
                vMatrix = vSource.CompositionTarget.TransformToDevice;
                App.DpiWidthFactor = vMatrix.M11;
                App.DpiHeightFactor = vMatrix.M22;
            }
            if (((GetLicenseType() == License_Type.Hire) 
                        || (GetLicenseType() == License_Type.HireSpecial)))
            {
                if ((bHelpActivate.IsVisible == true))
                {
                    DoDisableBarButtons();
                }
                // A valid license whose date has already passed expires at once. If the current
                // time equals the license date exactly, neither this branch nor the next one runs.
                if ((IsLicenseValid() 
                            && (System.DateTime.Compare(GetNow(), GetLicenseDate()) > 0)))
                {
                    DoHireExpire();
                }
                if (((IsLicenseValid() == false) 
                            || (System.DateTime.Compare(GetNow(), GetLicenseDate()) < 0)))
                {
                    vCounter = GetLicenseCounter();
                    vLevel = GetLicenseLevel();
                    // Activation is offered only when the counter has reached a non-zero level. If
                    // the activation license has at least 30 characters, its character at index 26
                    // matches, and the stored hardware ID matches the current status, loading ends
                    // here without binding the grids or opening a project.
                    if ((((bHelpActivate.IsVisible == true) 
                                && (vLevel <= vCounter)) 
                                && (vLevel != 0)))
                    {
                        bHelpActivate_ItemClick(null, null);
                        if (((((App.ActivationLicense.Length >= 30) 
                                    && StringEquals(App.ActivationLicense.Substring(26, 1), BoxInt(26928))) 
                                    && StringEquals(App.LicenseHardwareID, GetLicenseStatus(true, true, false, false))) 
                                    && (vCounter >= vLevel)))
                        {
                            return;
                        }
                    }
                    // Hire expires when the level is zero or is still above the counter. After the
                    // activation branch above this cannot be true, so that path never expires
                    // here.
                    if (((vLevel > vCounter) 
                                || (vLevel == 0)))
                    {
                        DoHireExpire();
                    }
                }
            }
            DoLoadSoundStream();
            DoLoadPrizeSoundStream();
            if ((GetLicenseType() == License_Type.HASPSpecial))
            {
                // For the HASPSpecial type, a mismatch in the key byte closes the window and
                // returns before the grids are bound.
                if ((ReadHaspByte(new clsHASP(), 111) != 84))
                {
                    ShowMessageBox(BoxInt(34658), App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    this.Close();
                    return;
                }
            }
            // The grids are bound to the same lists that the CanExecute handlers read, so focus
            // and count checks match what the user sees.
            gridPrize.ItemsSource = PrizeList;
            gridText.ItemsSource = BackTextList;
            gridEgg.ItemsSource = EggList;
            // The two voucher lists are parallel by index. Entry 0 is always id 0 named "None",
            // which gives a neutral first choice.
            VoucherIDList.Clear();
            VoucherNameList.Clear();
            VoucherIDList.Add(0);
            VoucherNameList.Add("None");
            if ((((GetLicenseType() == License_Type.Trial) 
                        || (GetLicenseType() == License_Type.Shareware)) 
                        || (GetLicenseType() == License_Type.HASP)))
            {
                // The background worker starts only for the Trial, Shareware and HASP types.
                this.backgroundWorker1.RunWorkerAsync();
            }
            // A project given at startup opens only if its path has more than 4 characters and the
            // licensing steps left Open visible. Clearing mblnDataChanged keeps the freshly loaded
            // project from counting as modified.
            if (((App.ProjectFile.Length > 4) 
                        && (bFileOpen.IsVisible == true)))
            {
                DoOpenProject(App.ProjectFile);
                mblnDataChanged = false;
                if ((App.Commandline_Run == true))
                {
                    bFileStart_ItemClick(null, null);
                }
                else
                {
                    this.Show();
                }
            }
            else
            {
                // Without a startup project, the samples window opens non-modally and owned by
                // this window, provided the setting matches and Samples is visible.
                if ((StringEquals(GetSettingsShowSamples(GetSettingsDefault()), BoxInt(26414)) 
                            && (bFileSamples.IsVisible == true)))
                {
                    frmSamples vSamples = new frmSamples();
                    vSamples.Owner = this;
                    vSamples.Show();
                }
            }
            // This runs on every path that reaches the end of the method, including command-line
            // runs.
            if ((App.ConnectionProject == null))
            {
                this.Show();
            }
        }
        
        /// <summary>
        /// Removes the hire license file, tells the user, and hides the activation item together
        /// with the same items that DoDisableBarButtons hides.
        /// </summary>
        private void DoHireExpire() {
            DoDeleteHireLicenseFile();
            ShowMessageBox("Hire licence expired! Please contact supplier to get another license!", App.Title, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            bHelpActivate.IsVisible = false;
            bFileStart.IsVisible = false;
            bFileSave.IsVisible = false;
            bFileVouchers.IsVisible = false;
            bFilePassword.IsVisible = false;
            bFileRecord.IsVisible = false;
            bFileSamples.IsVisible = false;
            bFileOpen.IsVisible = false;
            bFileNew.IsVisible = false;
            bFileAdvancedPrize.IsVisible = false;
            bsTools.IsVisible = false;
        }
        
        private void DoDeleteHireLicenseFile() {
            string vFileName;
            System.IO.FileInfo vFile;
            
            // Builds the path inside the roaming application-data folder and appends a separator
            // only when the folder path lacks one.
            vFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            if ((vFileName.Substring((vFileName.Length - 1)) != (string)BoxInt(9000)))
            {
                vFileName = (vFileName + (string)BoxInt(9000));
            }
            vFileName = (vFileName + (string)BoxInt(33142));
            vFile = new System.IO.FileInfo(vFileName);
            if ((vFile.Exists == true))
            {
                // Errors while deleting are ignored, so a locked or read-only file does not
                // interrupt loading.
                try {
                    vFile.Delete();
                }
                catch  {
                }
            }
        }
        
        private void Window_Closed(object sender, System.EventArgs e) {
            // The handles are freed inside one try block, so the first failure skips the remaining
            // frees without reporting anything.
            try {
                gcHandle1.Value.Free();
                gcHandle2.Value.Free();
                gcHandle3.Value.Free();
                gcHandle4.Value.Free();
                gcPrizeHandle1.Value.Free();
                gcPrizeHandle2.Value.Free();
                gcPrizeHandle3.Value.Free();
                gcPrizeHandle4.Value.Free();
            }
            catch  {
            }
            if ((App.ConnectionProject != null))
            {
                // Any error while closing the project connection is ignored so that the window can
                // still finish closing.
                try {
                    App.ConnectionProject.Close();
                }
                catch  {
                }
            }
        }
    }
}

#pragma warning restore 1591
