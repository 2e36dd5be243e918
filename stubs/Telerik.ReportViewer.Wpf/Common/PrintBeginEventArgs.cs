// Stand-in for Telerik Reporting's report viewer: PrintBeginEventArgs, written from the project's
// callers; carries the printer settings a PrintBegin handler may replace.
using System;
using System.Drawing.Printing;

namespace Telerik.ReportViewer.Common
{
    public class PrintBeginEventArgs : EventArgs
    {
        public PrinterSettings PrinterSettings { get; set; }
    }
}
