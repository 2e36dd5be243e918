/*
 * Shows a given report document in a Telerik report viewer in print preview mode and offers a
 * command that prints it.
 */
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using FontFamily = System.Windows.Media.FontFamily;
using System.Windows.Input;
using System.Printing;
using Salary.Classes;
using Salary.Models;
using Salary.Reports;
using Salary.ViewModels;
using Salary.ViewModels.Salaries;
using Telerik.Reporting;
using Telerik.Windows.Controls;

namespace Salary.Pages.SalaryPages
{
    /// <summary>
    /// نمایش فیش حقوقی در پنجره
    /// </summary>
    public partial class SalaryReportView : RadWindow
    {
        public SalaryReportView(IReportDocument reportDocument)
        {
            InitializeComponent();

            // With the window as its own DataContext, bindings in the window can resolve
            // PrintCommand.
            DataContext = this;
            PrintCommand = new DelegateCommand(Print);
            ReportViewer1.ViewMode = Telerik.ReportViewer.Wpf.ViewMode.PrintPreview;
            // Wrapping the document in an InstanceReportSource makes the viewer render this exact
            // instance.
            ReportViewer1.ReportSource = new InstanceReportSource { ReportDocument = reportDocument };
        }

        public ICommand PrintCommand { get; private set; }

        private void Print(object obj)
        {
            ReportViewer1.PrintReport();
        }
    }
}
