// Stand-in for Telerik Reporting: report sources (InstanceReportSource, TypeReportSource), written
// from the project's callers; plain holders that say which report a viewer or processor should use.
using System.Collections.Generic;

namespace Telerik.Reporting
{
    /// <summary>Says which report document to show or render.</summary>
    public abstract class ReportSource
    {
        /// <summary>A report given where a source is expected stands for an InstanceReportSource of it.</summary>
        public static implicit operator ReportSource(Report report)
        {
            return new InstanceReportSource { ReportDocument = report };
        }

        /// <summary>A book given where a source is expected stands for an InstanceReportSource of it.</summary>
        public static implicit operator ReportSource(ReportBook reportBook)
        {
            return new InstanceReportSource { ReportDocument = reportBook };
        }
    }

    /// <summary>A source holding a report or book already made.</summary>
    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }

    /// <summary>A source naming a report class (assembly-qualified) to make, with parameter values.</summary>
    public class TypeReportSource : ReportSource
    {
        public string TypeName { get; set; }

        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();
    }
}
