// Stand-in for Telerik Reporting's WPF report viewer: ReportViewer and ViewMode, written from the
// project's callers. Showing a report needs a rendering engine, which this stand-in does not
// include: the control shows nothing of the report it is given, and PrintReport only raises
// PrintBegin, then prints nothing.
using System;
using System.Drawing.Printing;
using System.Windows.Controls;
using Telerik.ReportViewer.Common;
using Telerik.Reporting;

namespace Telerik.ReportViewer.Wpf
{
    public enum ViewMode
    {
        PrintPreview
    }

    /// <summary>A control that would show a report; this stand-in shows nothing of it.</summary>
    public class ReportViewer : Control
    {
        /// <summary>The report to show.</summary>
        public ReportSource ReportSource { get; set; }

        /// <summary>How the report would be shown; null when not set.</summary>
        public ViewMode? ViewMode { get; set; }

        /// <summary>Raised when printing starts, so handlers can choose the printer settings.</summary>
        public event EventHandler<PrintBeginEventArgs> PrintBegin;

        /// <summary>Raises PrintBegin and then does nothing more: this stand-in cannot print a report.</summary>
        public void PrintReport()
        {
            PrintBegin?.Invoke(this, new PrintBeginEventArgs { PrinterSettings = new PrinterSettings() });
        }
    }
}
