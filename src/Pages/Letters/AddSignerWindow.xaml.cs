/*
 * Lets the user create a new signer or edit an existing one inside a letters database context that
 * the caller owns. The constructor picks the mode and gives the signer to the view model that the
 * form binds to. The image and SVG buttons write picture data onto that same signer. OK checks the
 * signer's string properties, adds the signer in add mode only, then saves the shared context and
 * reports the outcome through DialogResult.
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

namespace Salary.Pages.Letters
{

    public partial class AddSigner : ModernWindow
    {
        public Cheques Cheque { get; private set; }
        /// <summary>
        /// The caller's context. The signer is added to it, and the save runs on this whole
        /// context.
        /// </summary>
        private LettersDatabaseEntities db;
        /// <summary>
        /// True when no signer was passed in. OK then adds the signer to the Signers set before
        /// saving, instead of only saving.
        /// </summary>
        private bool IsAddingMode;
        public AddSigner(LettersDatabaseEntities database, Salary.Models.Signers signer = null)
        {
            InitializeComponent();
            db = database;
            IsAddingMode = signer == null;
            if (signer == null)
            {
                // A new signer starts with the current company's id and with IsLetterSigner set to
                // true.
                signer = new Salary.Models.Signers { Comany = User.CompanyId, IsLetterSigner = true };
            }
            // The user combo lists only users whose Company matches the current company.
            var users = User.UserDatabase.Users.Where(x => x.Company == User.CurrentCompany.Id).ToArray();
            cmbUsers.ItemsSource = users;
            ViewModel.Signer = signer;
        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private async void btnOK_Click_1(object sender, RoutedEventArgs e)
        {
            // Every public string property must be non-null and non-empty, or an alert appears and
            // nothing is added or saved. Non-string properties, such as the SVG byte array, are
            // not checked here.
            foreach (var Property in ViewModel.Signer.GetType().GetProperties())
            {
                if (Property.PropertyType == typeof(string))
                {
                    if (String.IsNullOrEmpty(Property.GetValue(ViewModel.Signer) as string))
                    {
                        Alert.Show("یکی از فیلدها خالی است", window.Title, this);
                        return;
                    }
                }
            }
            // In edit mode the passed-in signer is not added again; only the save runs.
            if (IsAddingMode)
                db.Signers.Add(ViewModel.Signer);
            // The window closes with true only when the save reports success. Otherwise it stays
            // open so the user can retry or cancel.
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
                Title = "انتخاب امضا"
            };
            if (dlg.ShowDialog() == true)
            {
                BitmapImage logo = new BitmapImage();
                logo.BeginInit();
                // The file stream is kept by the bitmap and not closed here; the image's two-way
                // binding writes the picture onto the signer's SignImage as base64 PNG.
                logo.StreamSource = dlg.OpenFile();
                logo.EndInit();
                image.Source = logo;
            }
        }

        private void BtnSelectSvg_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "SVG Files (*.svg)|*.svg",
                Title = "انتخاب مهر"
            };
            if (dlg.ShowDialog() == true)
            {
                // The whole SVG file is copied into memory and stored as raw bytes on the signer.
                // Both streams are disposed afterwards.
                using (MemoryStream memoryStream = new System.IO.MemoryStream())
                {
                    using (Stream stream = dlg.OpenFile() as Stream)
                    {
                        stream.CopyTo(memoryStream);
                        ViewModel.Signer.SVG = memoryStream.ToArray();
                    };
                };
            }
        }
    }
}
