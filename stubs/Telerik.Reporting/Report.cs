// Stand-in for Telerik Reporting: Report, ReportBook and report parameters, written from the
// project's callers; a plain object model of a report's definition (no rendering engine).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>Something a report source can show: a report or a book of reports.</summary>
    public interface IReportDocument
    {
    }

    /// <summary>A report definition; the project's report classes derive from it.</summary>
    public class Report : ReportItemBase, IReportDocument, ISupportInitialize
    {
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();

        public PageSettings PageSettings { get; } = new PageSettings();

        /// <summary>Where the report's rows come from, e.g. a SqlDataSource.</summary>
        public object DataSource { get; set; }

        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();

        public List<StyleRule> StyleSheet { get; } = new List<StyleRule>();

        public Unit Width { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>Several reports shown or printed one after another as one document.</summary>
    public class ReportBook : IReportDocument
    {
        public List<ReportSource> ReportSources { get; } = new List<ReportSource>();
    }

    public enum ReportParameterType
    {
        Integer,
        Boolean
    }

    public class ReportParameter
    {
        public string Name { get; set; }

        /// <summary>The parameter's type; null when not given.</summary>
        public ReportParameterType? Type { get; set; }

        public object Value { get; set; }

        /// <summary>Whether the viewer asks the user for the value.</summary>
        public bool Visible { get; set; }
    }

    /// <summary>A report's parameters, also found by name.</summary>
    public class ReportParameterCollection : Collection<ReportParameter>
    {
        public ReportParameter this[string name]
        {
            get
            {
                foreach (ReportParameter parameter in this)
                {
                    if (parameter.Name == name)
                    {
                        return parameter;
                    }
                }
                throw new KeyNotFoundException("The report has no parameter named '" + name + "'.");
            }
        }
    }
}
