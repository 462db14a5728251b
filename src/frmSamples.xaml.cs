/*
 * A window that offers sample projects to open. On load it shows or hides a purchase link based on
 * the license type and sets the checkbox from the saved ShowSamples setting. Each sample button
 * builds a path under the shared public documents folder and checks that the file exists. If it
 * does, the button passes the path to the owner's DoOpenProject and closes, so Owner must be a
 * MainWindow. On closing, the checkbox state is saved back to ShowSamples.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Diagnostics;
using EggLottery.Properties;


namespace EggLottery
{
    /// <summary>
    /// Interaction logic for frmSamples.xaml
    /// </summary>
    public partial class frmSamples : Window
    {
        public frmSamples()
        {
            InitializeComponent();
            App.SetLanguageDictionary(this); 
        }
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
 

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A checked box stores "0" and an unchecked box stores "1". Window_Loaded reads the
            // same mapping back, so both places must change together.
            if (chkStartUp.IsChecked == true)
            {
                Settings.Default.ShowSamples = "0";
            }
            else
            {
                Settings.Default.ShowSamples = "1";
            }
            // Saving here makes the choice persist to the next run.
            Settings.Default.Save();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // default(License_Type) is the enum's zero value. The link shows for that value or
            // TrialSpecial and is collapsed for every other type.
            if (App.LicenseType() == default(License_Type) || App.LicenseType() == License_Type.TrialSpecial)
            {
                purchaseLink.Visibility = Visibility.Visible;
            }
            else
            {
                purchaseLink.Visibility = Visibility.Collapsed;
            }
            // Only an exact "0" checks the box. Any other stored value, including an empty one,
            // leaves it unchecked.
            if (Settings.Default.ShowSamples == "0")
            {
                chkStartUp.IsChecked = true;
            }
            else
            {
                chkStartUp.IsChecked = false;
            }

        }

        private void cmdSample1_Click(object sender, RoutedEventArgs e)
        {
            string locationFileName;
            locationFileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                // Adds a separator when the folder path lacks a trailing backslash, so the
                // appended file name becomes a child of the folder.
                if (locationFileName.Substring(locationFileName.Length - 1) != "\\")
                {
                    locationFileName = locationFileName + "\\";
                }

                locationFileName = locationFileName + Lbl.SamplePath;

                // A missing file shows a warning with the full path and returns early, leaving the
                // window open.
                if (System.IO.File.Exists(locationFileName) == false)
                {
                    MessageBox.Show(Lbl.SampleNoHasNotBeenInstalled + locationFileName,App.Title,MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                     
                ((MainWindow)this.Owner).DoOpenProject(locationFileName);

                this.Close();
        }

        private void cmdSample2_Click(object sender, RoutedEventArgs e)
        {
                string locationFileName;
                locationFileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                if (locationFileName.Substring(locationFileName.Length - 1) != "\\")
                {
                    locationFileName = locationFileName + "\\";
                }

                // This follows the same steps as the first sample, but the file name is fixed here
                // rather than taken from Lbl.
                locationFileName = locationFileName + "EggLottery Sample 2.egg";

                if (System.IO.File.Exists(locationFileName) == false)
                {
                    MessageBox.Show(Lbl.SampleNoHasNotBeenInstalled + locationFileName, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                ((MainWindow)this.Owner).DoOpenProject(locationFileName);

                this.Close();

        }

        private void cmdSample3_Click(object sender, RoutedEventArgs e)
        {
            string locationFileName;
            locationFileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                if (locationFileName.Substring(locationFileName.Length - 1) != "\\")
                {
                    locationFileName = locationFileName + "\\";
                }

                locationFileName = locationFileName + "EggLottery Sample 3.egg";

                if (System.IO.File.Exists(locationFileName) == false)
                {
                    MessageBox.Show(Lbl.SampleNoHasNotBeenInstalled + locationFileName, App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                ((MainWindow)this.Owner).DoOpenProject(locationFileName);

                this.Close();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute makes the shell open the address with its default handler. Handled
            // stops the window from navigating itself.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
