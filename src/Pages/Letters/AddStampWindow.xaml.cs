/*
 * Creates a new stamp or edits an existing one in a letters context that the caller owns, and
 * works like the signer dialog. The constructor picks add or edit mode and hands the stamp to the
 * view model the form binds to. A PNG picture reaches the stamp through the image binding, and an
 * SVG file is stored as bytes. OK validates the string properties, adds the stamp in add mode
 * only, then saves and closes only on success.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Models;
using Salary.ViewModels.Letters;
using User = Salary.Classes.User;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Image = System.Windows.Controls.Image;
using Window = System.Windows.Window;

namespace Salary.Pages.Letters
{
    public partial class AddStamp : ModernWindow
    {
        public Cheques Cheque { get; private set; }
        /// <summary>
        /// The caller's context. New stamps are added to it and the save runs on it.
        /// </summary>
        private LettersDatabaseEntities db;
        /// <summary>
        /// True when the constructor received no stamp, so OK must add the stamp to the Stamps set
        /// before saving.
        /// </summary>
        private bool IsAddingMode;
        public AddStamp(LettersDatabaseEntities database, Salary.Models.Stamps stamp = null)
        {
            InitializeComponent();
            db = database;
            IsAddingMode = stamp == null;
            if (stamp == null)
            {
                // A new stamp is tied to the current company; its other fields are filled in
                // through the form.
                stamp = new Salary.Models.Stamps { Company = User.CompanyId };
            }
            ViewModel.Stamp = stamp;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // A null or empty string property stops the OK handler with an alert, before anything
            // is added or saved.
            foreach (var Property in ViewModel.Stamp.GetType().GetProperties())
            {
                if (Property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(Property.GetValue(ViewModel.Stamp) as string))
                    {
                        Alert.Show("یکی از فیلدها خالی است", window.Title, this);
                        return;
                    }
                }
            }
            if (IsAddingMode)
                db.Stamps.Add(ViewModel.Stamp);
            // A failed save leaves the dialog open, with DialogResult unset and the stamp still
            // added in add mode.
            if (await DatabaseOperator.SaveDatabase(db))
            {
                DialogResult = true;
                Close();
            }
        }

        private void BtnSelectImage_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "PNG Files (*.png)|*.png",
                Title = "انتخاب مهر"
            };
            if (dlg.ShowDialog() == true)
            {
                BitmapImage logo = new BitmapImage();
                logo.BeginInit();
                // The opened file stream stays with the bitmap and is not disposed here; the image's
                // two-way binding writes the picture onto the stamp's Image as base64 PNG.
                logo.StreamSource = dlg.OpenFile();
                logo.EndInit();
                image.Source = logo;
            }

        }

        private void BtnSelectVectorImage_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "SVG Files (*.svg)|*.svg",
                Title = "انتخاب مهر"
            };
            if (dlg.ShowDialog() == true)
            {
                // The SVG file is buffered fully into memory and saved on the stamp's SVG property
                // as a byte array.
                using (MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (Stream stream = dlg.OpenFile() as Stream)
                    {
                        stream.CopyTo(memoryStream);
                        ViewModel.Stamp.SVG = memoryStream.ToArray();
                    };
                };
            }
        }
    }
}
