/*
 * Shows a tree of setting items taken from a DeviceSetting DataContext and, when a SettingItem is
 * selected, asks that DeviceSetting for a QR bitmap and a summary caption and displays both. The
 * GDI+ bitmap is copied into a WPF BitmapSource through a GDI handle, so it can be disposed
 * straight away. The save button encodes whatever image is currently shown. Unloading clears the
 * DataContext, which also empties the tree through the constructor's handler.
 */
using Microsoft.Win32;
using DraraDor.Models.Setting;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DraraDor.Models;
using System.Windows.Interop;
using System.Drawing;

namespace DraraDor.Views.Dialogs
{
    /// <summary>
    /// GenerateQRCodeDialog.xaml 的交互逻辑
    /// </summary>
    public partial class GenerateQRCodeDialog : UserControl
    {
        /// <summary>
        /// Latest bitmap from GenerateQR; it is disposed as soon as its pixels have been copied
        /// into bitmapSource.
        /// </summary>
        private System.Drawing.Bitmap imageBit;
       
        /// <summary>
        /// WPF copy of the latest QR image, which is what myImage displays; it does not depend on
        /// imageBit.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapSource bitmapSource;

        /// <summary>
        /// Frees the HBITMAP created by Bitmap.GetHbitmap, which the garbage collector does not
        /// release.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        public GenerateQRCodeDialog()
        {
            InitializeComponent();
            // 树节点取自对话框显示的 DeviceSetting
            DataContextChanged += (s, e) => treeView.ItemsSource = e.NewValue is DeviceSetting ds ? TreeMode.FromSettingItems(ds.AllSettingItems) : null;
        }

        /// <summary>
        /// A null bmp clears both the caption and the image; otherwise the bitmap is converted and
        /// shown with name as its caption. Any exception is only logged, so the previous image
        /// stays on screen.
        /// </summary>
        private void UpdateImageControl(System.Drawing.Bitmap bmp,string name)
        {
           
               
                try
                {
                    if (bmp != null)
                    {
                        // The BitmapSource is built from a GDI handle rather than from bmp itself,
                        // so the caller may dispose bmp once this returns. The handle is a GDI
                        // object the GC does not track: it is deleted once copied.
                        IntPtr hBitmap = bmp.GetHbitmap();
                        try
                        {
                            // Int32Rect.Empty copies the whole bitmap, and FromEmptyOptions keeps
                            // its original pixel size.
                            this.bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        }
                        finally
                        {
                            DeleteObject(hBitmap);
                        }
                        // Invoke runs the UI update on the control's dispatcher thread and blocks
                        // until it has finished.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.captionTextBlock.Text = name;
                            this.myImage.Source = this.bitmapSource;
                        }));

                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.captionTextBlock.Text = null;
                            this.myImage.Source = null;
                        }));
                    }

                }
                catch (Exception ex)
                {
                    // Failures are written to the console only; the caller is not told.
                    System.Console.WriteLine("Error updating Image control: " + ex.Message);
                }

        }
        /// <summary>
        /// The file dialog is shown first, so if no image is displayed the user picks a name and
        /// then nothing is written.
        /// </summary>
        private void SaveImage_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PNG Files (*.png)|*.png|JPG Files (*.jpg)|*.jpg|BMP Files (*.bmp)|*.bmp";
            saveFileDialog.DefaultExt = "png";

            if (saveFileDialog.ShowDialog() == true)
            {
                if (myImage.Source == null)
                {
                    return;
                }
                // The encoder follows the file's extension (the chosen filter adds it).
                BitmapEncoder encoder = System.IO.Path.GetExtension(saveFileDialog.FileName).ToLowerInvariant() switch
                {
                    ".jpg" => new JpegBitmapEncoder(),
                    ".bmp" => new BmpBitmapEncoder(),
                    _ => new PngBitmapEncoder()
                };
                // The cast holds because myImage.Source is only ever set to bitmapSource or null.
                encoder.Frames.Add(BitmapFrame.Create((BitmapSource)myImage.Source));
               
                // FileMode.Create replaces any existing file of that name.
                using (var fileStream = new System.IO.FileStream(saveFileDialog.FileName, System.IO.FileMode.Create))
                {
                    encoder.Save(fileStream);
                }
            }
        }
        /// <summary>
        /// Does nothing unless the DataContext is a DeviceSetting; a selection that is not a
        /// SettingItem, including null, clears the display.
        /// </summary>
        private void ParaTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DeviceSetting ds = this.DataContext as DeviceSetting;
            if (ds != null)
            {

             
                SettingItem selectedItem = e.NewValue as SettingItem;

                // 检查转换是否成功
                if (selectedItem != null)
                {
                    String settingTagName = selectedItem.Name;

                    System.Console.WriteLine("====================="+ settingTagName);
                    // The QR code is looked up by the item's Name; a null result makes
                    // UpdateImageControl clear the image.
                    this.imageBit = ds.GenerateQR(settingTagName);
                    string selectName = ds.GetSettingSummary(settingTagName);
                    
                    UpdateImageControl(this.imageBit, selectName);
                    if(this.imageBit != null)
                    {
                        // The pixels already live in bitmapSource, so the GDI+ bitmap is no longer
                        // needed.
                        this.imageBit.Dispose();
                    }
                    
                    
                }
                else
                {
                    UpdateImageControl(null, null);
                }

               
               
            }
        }

        /// <summary>
        /// Setting DataContext to null fires DataContextChanged, which sets the tree's ItemsSource
        /// to null.
        /// </summary>
        private void GenerateQRCodeDialog_Unloaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is DeviceSetting ds)
            {
                this.DataContext = null;

            }


        }
    }
}
