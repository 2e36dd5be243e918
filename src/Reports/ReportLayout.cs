namespace Salary.Reports
{
    using System.Data;
    using System.Drawing.Printing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The parts the plain reports are built of: text boxes named by a style, a table of columns,
    /// SQL data sources and report parameters, style rules and the page. Places and sizes are in
    /// centimetres, margins in millimetres and font sizes in points.
    /// </summary>
    internal static class ReportLayout
    {
        public const string FontName = "IRANSansX";

        /// <summary>
        /// A text box at the left edge, styled by the style rule of styleName. persian shows dates
        /// and numbers in the fa-IR culture.
        /// </summary>
        public static TextBox Text(string name, string styleName, double top, double width, double height, string value, string format = null, bool persian = false)
        {
            return new TextBox
            {
                Name = name,
                Location = new PointU(Unit.Cm(0D), Unit.Cm(top)),
                Size = new SizeU(Unit.Cm(width), Unit.Cm(height)),
                StyleName = styleName,
                Format = format,
                Culture = persian ? new System.Globalization.CultureInfo("fa-IR") : null,
                Value = value,
            };
        }

        public static DetailSection Detail(double height, params ReportItemBase[] items)
        {
            var detail = new DetailSection { Name = "detail", Height = Unit.Cm(height) };
            detail.Items.AddRange(items);
            return detail;
        }

        /// <summary>
        /// A table with a row per row of the data source: one column for each (Header, Value,
        /// Width, Format), right to left as it is read, the header 0.8 cm high unless given and
        /// each row 0.6 cm.
        /// </summary>
        public static Table Table(object dataSource, double top, (string Header, string Value, double Width, string Format)[] columns, string headerStyle = "Header", string cellStyle = "Text", double headerHeight = 0.8D, bool persian = false)
        {
            var table = new Table { Name = "table1", DataSource = dataSource, Location = new PointU(Unit.Cm(0D), Unit.Cm(top)) };
            table.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            for (int i = 0; i < columns.Length; i++)
            {
                var header = new TextBox
                {
                    Name = "textBoxHeader" + i,
                    Size = new SizeU(Unit.Cm(columns[i].Width), Unit.Cm(headerHeight)),
                    StyleName = headerStyle,
                    Value = columns[i].Header
                };
                var cell = new TextBox
                {
                    Name = "textBoxValue" + i,
                    Size = new SizeU(Unit.Cm(columns[i].Width), Unit.Cm(0.6D)),
                    StyleName = cellStyle,
                    Format = columns[i].Format,
                    Culture = persian ? new System.Globalization.CultureInfo("fa-IR") : null,
                    Value = columns[i].Value
                };
                table.Body.Columns.Add(new TableBodyColumn(Unit.Cm(columns[i].Width)));
                table.ColumnGroups.Add(new TableGroup { Name = "group" + i, ReportItem = header });
                table.Body.SetCellContent(0, i, cell);
                table.Items.AddRange(new ReportItemBase[] { header, cell });
            }
            var detailTableGroup = new TableGroup { Name = "detailTableGroup" };
            detailTableGroup.Groupings.Add(new Grouping(null));
            table.RowGroups.Add(detailTableGroup);
            return table;
        }

        /// <summary>
        /// A query read through a connection string of the program's settings (Main, WorkTime or
        /// Letters). Each of the integer parameters is the report parameter of the same name.
        /// </summary>
        public static SqlDataSource Sql(string name, string connection, string selectCommand, params string[] integerParameters)
        {
            var dataSource = new SqlDataSource
            {
                Name = name,
                ConnectionString = "Salary.Properties.Settings." + connection,
                SelectCommand = selectCommand,
            };
            foreach (var parameter in integerParameters)
            {
                dataSource.Parameters.Add(FromParameter(parameter));
            }
            return dataSource;
        }

        /// <summary>
        /// The SQL parameter @name, given the value of the report parameter name.
        /// </summary>
        public static SqlDataSourceParameter FromParameter(string name, DbType type = DbType.Int32)
        {
            return new SqlDataSourceParameter("@" + name, type, "= Parameters." + name + ".Value");
        }

        /// <summary>
        /// A report parameter, an integer unless another type (or null, for text) is given.
        /// </summary>
        public static ReportParameter Parameter(string name, ReportParameterType? type = ReportParameterType.Integer, object value = null)
        {
            return new ReportParameter { Name = name, Type = type, Value = value };
        }

        /// <summary>
        /// The style rule of the items of styleName: the font at size, centred vertically.
        /// </summary>
        public static StyleRule Style(string styleName, double size, HorizontalAlign align, bool bold = false, bool border = false)
        {
            var rule = new StyleRule();
            rule.Selectors.Add(new StyleSelector(styleName));
            if (border)
                rule.Style.BorderStyle.Default = BorderType.Solid;
            if (bold)
                rule.Style.Font.Bold = true;
            rule.Style.Font.Name = FontName;
            rule.Style.Font.Size = Unit.Point(size);
            rule.Style.TextAlign = align;
            rule.Style.VerticalAlign = VerticalAlign.Middle;
            return rule;
        }

        /// <summary>
        /// Names the report and gives it the detail section, its width, the same margin on the four
        /// sides and, when given, the paper.
        /// </summary>
        public static void Page(Report report, string name, DetailSection detail, double width, double margin, PaperKind? paper = null)
        {
            report.Name = name;
            report.Items.Add(detail);
            report.Width = Unit.Cm(width);
            report.PageSettings.Margins = new MarginsU(Unit.Mm(margin), Unit.Mm(margin), Unit.Mm(margin), Unit.Mm(margin));
            if (paper != null)
                report.PageSettings.PaperKind = paper.Value;
        }

        /// <summary>
        /// A list on A4 paper with 10 mm margins: the title docked on top, the table of the data
        /// source's rows under it, and bordered, centred header and cells.
        /// </summary>
        public static void List(Report report, string name, double width, string title, SqlDataSource dataSource, (string Header, string Value, double Width, string Format)[] columns, bool persian = false)
        {
            var textBoxTitle = new TextBox
            {
                Name = "textBoxTitle",
                Docking = DockingStyle.Top,
                Size = new SizeU(Unit.Cm(width), Unit.Cm(0.8D)),
                StyleName = "Header",
                Value = title,
            };
            Page(report, name, Detail(2D, textBoxTitle, Table(dataSource, 1D, columns, persian: persian)), width, 10D, PaperKind.A4);
            report.StyleSheet.Add(Style("Header", 9D, HorizontalAlign.Center, bold: true, border: true));
            report.StyleSheet.Add(Style("Text", 8D, HorizontalAlign.Center, border: true));
        }
    }
}
