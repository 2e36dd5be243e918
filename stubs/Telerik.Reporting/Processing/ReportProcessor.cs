// Stand-in for Telerik Reporting: ReportProcessor and RenderingResult, written from the project's
// callers. Rendering a report (to PDF, images, ...) is the work of a rendering engine, which this
// stand-in does not include: RenderReport always throws NotSupportedException.
using System;
using System.Collections;

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        /// <summary>
        /// Would render the report of the source in the format ("PDF", "IMAGE", ...); this stand-in
        /// has no rendering engine, so it always throws.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            throw new NotSupportedException(
                "Rendering a report to " + format + " needs the Telerik Reporting rendering engine, "
                + "which this stand-in does not include.");
        }
    }

    /// <summary>A rendered document; no instance is ever made, as the stand-in renders nothing.</summary>
    public class RenderingResult
    {
        private RenderingResult()
        {
        }

        public byte[] DocumentBytes { get; }
    }
}
