/*
 * A WPF user control that keeps an ordered list of voucher pictures, each with an image, file
 * name, size and position, shown in a grid and edited through spin editors and a preview. Browsing
 * a file or selecting a grid row loads the preview and editors. Add, Copy and Apply write those
 * values into the list, while Up, Down and Delete reorder it and renumber the entries. Every list
 * edit raises the bubbling DataChanged event. DoGetVoucherPicture fills the list from storage,
 * DoSaveVoucherPicture writes it back in list order, and DoDrawPicture renders it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Validation;

using Microsoft.Win32;

namespace EggLottery
{
	/// <summary>
	/// Interaction logic for ucVoucherPicture.xaml
	/// </summary>
	public partial class ucVoucherPicture : UserControl
	{
		/// <summary>
		/// Bubbling, so an ancestor element can handle DataChanged without holding a reference to
		/// this control.
		/// </summary>
		public static RoutedEvent DataChangedEvent = EventManager.RegisterRoutedEvent(
			"DataChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucVoucherPicture));

		/// <summary>
		/// List order is both the display order and the saved order; after any reorder, each item's
		/// PictureID is its 1-based position.
		/// </summary>
		BindingList<VoucherPictureData> PictureList;

		public static RoutedCommand AddCmd = new RoutedCommand();
		public static RoutedCommand MoveUpCmd = new RoutedCommand();
		public static RoutedCommand MoveDownCmd = new RoutedCommand();
		public static RoutedCommand DeleteCmd = new RoutedCommand();
		public static RoutedCommand ApplyCmd = new RoutedCommand();

		public static RoutedCommand CopyCmd = new RoutedCommand();

		/// <summary>
		/// Pending image for the preview; it is set by browsing or by selecting a row, and read by
		/// Add and Apply.
		/// </summary>
		BitmapImage mimageVoucher;

		public ucVoucherPicture()
		{
			PictureList = new BindingList<VoucherPictureData>();

			InitializeComponent();

			gridPicture.ItemsSource = PictureList;

		}
		public void AddCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// The ten-picture cap is enforced here through command availability, not inside
			// cmdAdd_Click.
			e.CanExecute = (PictureList.Count < 10);
		}
		private void MoveUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = (tvPicture.FocusedRowHandle > 0);
		}
		private void MoveDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Needs a focused row that is not the last; with 3 rows only handles 0 and 1 enable
			// it.
			e.CanExecute = (tvPicture.FocusedRowHandle >= 0 && tvPicture.FocusedRowHandle < PictureList.Count - 1);
		}

		private void DeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = (tvPicture.FocusedRowHandle >= 0);
		}
		private void ApplyCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = (tvPicture.FocusedRowHandle >= 0);
		}

		private void CopyCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Copy adds a row, so it needs both a focused source row and room under the ten-row
			// cap.
			e.CanExecute = (tvPicture.FocusedRowHandle >= 0 && PictureList.Count < 10);
		}


		public event RoutedEventHandler DataChanged
		{
			add { AddHandler(DataChangedEvent, value); }
			remove { RemoveHandler(DataChangedEvent, value); }
		}

		private void DoEditValueChanged(object sender, EditValueChangedEventArgs e)
		{
			// The button handlers call this with null arguments, which is fine because the
			// arguments are never read.
			RoutedEventArgs eventargs = new RoutedEventArgs();
			eventargs.RoutedEvent = ucVoucherPicture.DataChangedEvent;
			RaiseEvent(eventargs);


		}
		/// <summary>
		/// All stored rows for the voucher are deleted before the current list is reinserted, so
		/// removed pictures disappear from storage.
		/// </summary>
		public void DoSaveVoucherPicture(int voucherID)
		{
			new clsVoucherPicture().DeleteVoucherPicture(voucherID);

			for (int intIndex = 0; intIndex < PictureList.Count; intIndex++)
			{
				clsVoucherPicture clsVPic = new clsVoucherPicture();
				clsVPic.NewRecord = true;

				clsVPic.VoucherID = voucherID;
				// The stored ID is taken from the list position, not from the item's PictureID.
				clsVPic.PictureID = intIndex + 1;
				clsVPic.Picture = PictureList[intIndex].Picture;
				clsVPic.PictureName = PictureList[intIndex].PictureFileName;
				clsVPic.Width = PictureList[intIndex].Width;
				clsVPic.Height = PictureList[intIndex].Height;
				clsVPic.Left = PictureList[intIndex].Left;
				clsVPic.Top = PictureList[intIndex].Top;

				clsVPic.Save();
			}
		}
		public void DoGetVoucherPicture(int voucherID)
		{
			// Clears first so a reload replaces the current list rather than appending to it.
			PictureList.Clear();

			clsVoucherPicture clsVPic = new clsVoucherPicture();

			clsVPic.GetVoucherPictures(voucherID);
			while (clsVPic.Read())
			{
				PictureList.Add(new VoucherPictureData()
					{
						PictureID = clsVPic.PictureID,
						Picture = clsVPic.Picture,
						PictureFileName = clsVPic.PictureName,
						Width = clsVPic.Width,
						Height = clsVPic.Height,
						Left = clsVPic.Left,
						Top = clsVPic.Top
					});
			}

			clsVPic.CloseDataReader();
			gridPicture.RefreshData();
		}
		private void cmdBrowseVoucherPicture_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "開啟圖檔";
			dlg.DefaultExt = ModuleSetting.VoucherPictureExt;
			dlg.Filter = ModuleSetting.VoucherPictureFileFilter;

			System.Boolean? result = dlg.ShowDialog();
			if (result == false)
				return;

			// This first decode is used only to check the pixel size. For example, a 4000 x 2000
			// image is rejected because its width exceeds 3840, and the previous preview and name
			// stay unchanged.
			BitmapImage image = new BitmapImage(new Uri(dlg.FileName));
			if (image.PixelWidth > 3840 || image.PixelHeight > 2160)
			{
				MessageBox.Show(
					string.Concat(
						"圖檔像素不可大於 3840 x 2160,",
						" 目前大小: ", image.PixelWidth.ToString() + " x " + image.PixelHeight.ToString(),
						" 為求最佳品質及最小磁碟容量，建議最大寬度為 1500 像素。"), App.Title,
					MessageBoxButton.OK, MessageBoxImage.Warning);
				return;
			}

			txtVoucherPicture.Text = dlg.SafeFileName;

			// A separate BitmapImage becomes the pending image used by Add and Apply.
			mimageVoucher = new BitmapImage(new Uri(dlg.FileName));
			imgVoucherPicture.Source = mimageVoucher;
		}

		private void cmdAdd_Click(object sender, RoutedEventArgs e)
		{
			// The file name text is filled by browsing or by selecting a row, so Add after a row
			// selection appends a new entry with that row's image and the current editor values.
			if (txtVoucherPicture.Text.Length == 0)
			{
				MessageBox.Show("請挑選圖檔", App.Title,
					MessageBoxButton.OK, MessageBoxImage.Warning);
				cmdBrowseVoucherPicture.Focus();
				return;
			}

			PictureList.Add(new VoucherPictureData()
			{
				PictureID = PictureList.Count + 1,
				Picture = mimageVoucher,
				PictureFileName = txtVoucherPicture.Text,
				Width = (double)sptWidth.Value,
				Height = (double)sptHeight.Value,
				Left = (double)sptLeft.Value,
				Top = (double)sptTop.Value
			});

			gridPicture.RefreshData();
			// Focuses the new last row so the selection follows the added picture.
			tvPicture.FocusedRowHandle = PictureList.Count - 1;


			DoEditValueChanged(null, null);

		}

		private void cmdDelete_Click(object sender, RoutedEventArgs e)
		{
			if (tvPicture.FocusedRowHandle < 0)
			{
				MessageBox.Show("沒有可刪除的圖檔", App.Title,
					MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}

			if (MessageBox.Show("確定刪除選擇的圖檔?", App.Title,
				MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
			{
				return;
			}

			// Removes the focused row; renumbering then closes the gap, so positions stay 1..n.
			PictureList.RemoveAt(tvPicture.FocusedRowHandle);


			DoReOrderPicture();
			gridPicture.RefreshData();


			DoEditValueChanged(null, null);
		}

		private void cmdUp_Click(object sender, RoutedEventArgs e)
		{
			int intPos = tvPicture.FocusedRowHandle;

			VoucherPictureData dr;

			if (tvPicture.FocusedRowHandle < 0)
			{
				MessageBox.Show("請挑選圖檔", App.Title,
					MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			else if (tvPicture.FocusedRowHandle == 0)
			{
				MessageBox.Show("此圖排序已在最前面", App.Title,
					MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			else
				dr = PictureList[intPos - 1];

			// Swaps the focused item with the one above it. For example, at handle 2 the items at
			// 1 and 2 trade places, IDs are renumbered, and focus moves to 1 so the selection
			// stays on the moved picture.
			PictureList[intPos - 1] = PictureList[intPos];
			PictureList[intPos] = dr;

			DoReOrderPicture();
			gridPicture.RefreshData();
			tvPicture.FocusedRowHandle = intPos - 1;

			DoEditValueChanged(null, null);
		}

		private void cmdDown_Click(object sender, RoutedEventArgs e)
		{

			int intPos = tvPicture.FocusedRowHandle;

			VoucherPictureData dr;

			if (tvPicture.FocusedRowHandle < 0)
			{
				MessageBox.Show("請挑選圖檔", App.Title,
					MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			else if (tvPicture.FocusedRowHandle == PictureList.Count - 1)
			{
				MessageBox.Show("此圖排序已在最後面", App.Title,
					MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			else
				dr = PictureList[intPos + 1];

			// Mirror of the move-up swap; focus moves to intPos + 1 to follow the item.
			PictureList[intPos + 1] = PictureList[intPos];
			PictureList[intPos] = dr;


			DoReOrderPicture();
			gridPicture.RefreshData();
			tvPicture.FocusedRowHandle = intPos + 1;

			DoEditValueChanged(null, null);

		}

		private void cmdCopy_Click(object sender, RoutedEventArgs e)
		{

			int intPos = tvPicture.FocusedRowHandle;

			// The copy is appended at the end, not inserted after its source, and it shares the
			// source's image object.
			PictureList.Add(new VoucherPictureData()
				{
					PictureID = PictureList.Count + 1,
					Picture = PictureList[intPos].Picture,
					PictureFileName = PictureList[intPos].PictureFileName,
					Width = PictureList[intPos].Width,
					Height = PictureList[intPos].Height,
					Left = PictureList[intPos].Left,
					Top = PictureList[intPos].Top
				});

			gridPicture.RefreshData();
			DoEditValueChanged(null, null);

		}

		private void cmdApply_Click(object sender, RoutedEventArgs e)
		{
			// Overwrites the focused item's size, position, image and file name with the editor
			// values and the pending image.
			int intPos = tvPicture.FocusedRowHandle;

			PictureList[intPos].Width = (double)sptWidth.Value;
			PictureList[intPos].Height = (double)sptHeight.Value;
			PictureList[intPos].Left = (double)sptLeft.Value;
			PictureList[intPos].Top = (double)sptTop.Value;

			PictureList[intPos].Picture = mimageVoucher;
			PictureList[intPos].PictureFileName = txtVoucherPicture.Text;

			gridPicture.RefreshData();
			DoEditValueChanged(null, null);

		}

		/// <summary>
		/// Resets every PictureID to its 1-based index after a removal or a swap.
		/// </summary>
		private void DoReOrderPicture()
		{
			for (int i = 0; i < PictureList.Count; i++)
			{
				PictureList[i].PictureID = i + 1;
			}
		}

		/// <summary>
		/// Left and Top plus the offsets, and Width and Height, are divided by App.MMperPixel to
		/// get drawing coordinates. For example, Left 10 with offset 5 and MMperPixel 0.5 gives x =
		/// 30.
		/// </summary>
		public DrawingVisual DoDrawPicture(double dblOffsetX =0, double dblOffsetY =0)
		{
			DrawingVisual drawingVisual = new DrawingVisual();
			using (DrawingContext dc = drawingVisual.RenderOpen())
			{
				// Drawn from last to first, so the item at index 0 is painted last and appears on
				// top.
				for (int i = PictureList.Count - 1; i >= 0; i--)
				{
					Rect rect = new Rect((PictureList[i].Left+dblOffsetX)/ App.MMperPixel, (PictureList[i].Top+dblOffsetY)  / App.MMperPixel, 
						PictureList[i].Width/ App.MMperPixel, PictureList[i].Height / App.MMperPixel);
					dc.DrawImage(PictureList[i].Picture, rect);
				}
				
			}
			return drawingVisual;
		}





		private void gridPicture_CurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
		{
			int intPos = tvPicture.FocusedRowHandle;

			// Skips handles outside the list, including negative handles when no row is focused.
			if (intPos >= PictureList.Count)
				return;
			if (intPos < 0)
				return;

			// Loads the selected item into the pending image, the editors and the preview, so a
			// following Apply edits this item.
			mimageVoucher = PictureList[intPos].Picture;

			sptWidth.Value = (decimal)(PictureList[intPos].Width);
			sptHeight.Value = (decimal)(PictureList[intPos].Height);
			sptLeft.Value = (decimal)(PictureList[intPos].Left);
			sptTop.Value = (decimal)(PictureList[intPos].Top);

			txtVoucherPicture.Text = PictureList[intPos].PictureFileName;
			imgVoucherPicture.Source = mimageVoucher;
		}
	}
}
