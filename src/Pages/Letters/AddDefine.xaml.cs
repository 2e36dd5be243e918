/*
 * A dialog for creating, editing or deleting a title/value definition. Passing null opens create
 * mode with the delete button hidden, while passing an existing Define prefills both boxes. On OK
 * with both fields non-blank, the dialog builds a new trimmed Define in _Define. On a confirmed
 * delete it sets IsDeleted instead. The caller reads these properties after the dialog returns
 * true.
 */
using DevExpress.Xpf.Core;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Letters
{
    public class Define
    {
        public string Title { get; set; }
        public string Value { get; set; }
    }

    public partial class AddDefine : ThemedWindow
    {
        /// <summary>
        /// Always a fresh object rather than the one passed in, so the caller must copy its values
        /// back itself; it stays null after cancel or delete.
        /// </summary>
        public Define _Define { get; private set; }
        public bool IsDeleted { get; private set; }

        public AddDefine(Define define = null)
        {
            InitializeComponent();

            if (define == null)
            {
                BtnDelete.Visibility = Visibility.Collapsed;
                BtnOK.Content = "ایجاد";
            }
            else
            {
                BtnOK.Content = "به روز رسانی";
                txtTitle.Text = define.Title; 
                txtValue.Text = define.Value;
            }

            txtTitle.Focus();
            // Puts the caret after any prefilled text.
            txtTitle.Select(txtTitle.Text.Length, 0);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Blank or whitespace-only input leaves the dialog open with no message.
            if (!string.IsNullOrWhiteSpace(txtTitle.Text) &&
                !string.IsNullOrWhiteSpace(txtValue.Text))
            {
                DialogResult = true;
                _Define = new Define()
                {
                    Title = txtTitle.Text.Trim(), 
                    Value = txtValue.Text.Trim()
                };
                Close();
            }
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (ThemedMessageBox.Show("حذف تعریف", "آیا از حذف تعریف مطمئن هستید؟", MessageBoxButton.YesNo, MessageBoxResult.No, new ThemedMessageBoxParameters(MessageBoxImage.Question, false)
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
