/*
 * Shows a window that lists the TTMSError rows it is given; the constructor passes the list to the
 * view model, and Cancel closes the window.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.ViewModels.Database;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for VATTTMSErrors.xaml
    /// </summary>
    public partial class VATTTMSErrors : ModernWindow
    {
        #region Variables
        DateTime[] Dates;
        #endregion

        #region Constructors
        /// <summary>
        /// کلاس نمایش پنجره خطاهای سامانه
        /// </summary>
        /// <param name="rows">خطاها</param>
        public VATTTMSErrors(List<TTMSError> rows)
        {
            InitializeComponent();
            // Rows are set only here, when the window is built.
            ViewModel.Rows = rows;
        }
        #endregion

        #region Methods
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {

        }
        #endregion
    }
}
