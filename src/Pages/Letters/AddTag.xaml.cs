/*
 * A dialog for creating, renaming or deleting one tag name. Null opens create mode with delete
 * hidden, while a name prefills the box. OK with non-blank text returns the trimmed text in Tags.
 * Delete sets IsDeleted after a confirmation that defaults to No, and cancel returns false.
 */
using DevExpress.Xpf.Core;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Salary.Pages.Letters
{
    public partial class AddTag : ThemedWindow
    {
        /// <summary>
        /// Holds the trimmed text only after OK; stays null after cancel or delete.
        /// </summary>
        public string Tags { get; private set; }
        public bool IsDeleted { get; private set; }

        public AddTag(string tagName = null)
        {
            InitializeComponent();
            
            if (tagName == null)
            {
                BtnDelete.Visibility = Visibility.Collapsed;
                BtnOK.Content = "ایجاد";
            }
            else
            {
                BtnOK.Content = "به روز رسانی";
                txtTag.Text = tagName;
            }

            txtTag.Focus();
            txtTag.Select(txtTag.Text.Length, 0);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Whitespace-only input keeps the dialog open without a message.
            if (!string.IsNullOrWhiteSpace(txtTag.Text))
            {
                DialogResult = true;
                Tags = txtTag.Text.Trim();
                Close();
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ThemedMessageBox.Show("حذف تگ", "آیا از حذف تگ مطمئن هستید؟", MessageBoxButton.YesNo, MessageBoxResult.No, new ThemedMessageBoxParameters(MessageBoxImage.Question, false)
            {
                Options = MessageBoxOptions.RtlReading
            }) == MessageBoxResult.Yes)
            {
                IsDeleted = true;
                DialogResult = true;
                Close();
            }
        }
    }
}
