// Stand-in for Telerik Reporting: Table, its body, rows, columns and groups, written from the
// project's callers; a plain holder of a table's layout and of the item in each body cell.
using System;
using System.Collections.Generic;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class Table : ReportItem
    {
        public TableBody Body { get; } = new TableBody();

        public List<TableGroup> ColumnGroups { get; } = new List<TableGroup>();

        public List<TableGroup> RowGroups { get; } = new List<TableGroup>();

        /// <summary>Where the table's rows come from, e.g. a SqlDataSource.</summary>
        public object DataSource { get; set; }

        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
    }

    /// <summary>The grid of a table's cells: its rows, its columns and the item in each cell.</summary>
    public class TableBody
    {
        private readonly Dictionary<(int Row, int Column), Cell> cells = new Dictionary<(int Row, int Column), Cell>();

        public List<TableBodyRow> Rows { get; } = new List<TableBodyRow>();

        public List<TableBodyColumn> Columns { get; } = new List<TableBodyColumn>();

        public void SetCellContent(int rowIndex, int columnIndex, ReportItemBase item)
        {
            SetCellContent(rowIndex, columnIndex, item, 1, 1);
        }

        /// <summary>Puts the item in the cell, spanning rowSpan rows and columnSpan columns.</summary>
        public void SetCellContent(int rowIndex, int columnIndex, ReportItemBase item, int rowSpan, int columnSpan)
        {
            if (rowSpan < 1 || columnSpan < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(rowSpan), "A cell spans at least one row and one column.");
            }
            if (rowIndex < 0 || rowIndex + rowSpan > Rows.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(rowIndex), "The cell lies outside the table's rows.");
            }
            if (columnIndex < 0 || columnIndex + columnSpan > Columns.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(columnIndex), "The cell lies outside the table's columns.");
            }
            cells[(rowIndex, columnIndex)] = new Cell(item, rowSpan, columnSpan);
        }

        private readonly struct Cell
        {
            public Cell(ReportItemBase item, int rowSpan, int columnSpan)
            {
                Item = item;
                RowSpan = rowSpan;
                ColumnSpan = columnSpan;
            }

            public ReportItemBase Item { get; }

            public int RowSpan { get; }

            public int ColumnSpan { get; }
        }
    }

    public class TableBodyRow
    {
        public TableBodyRow(Unit height)
        {
            Height = height;
        }

        public Unit Height { get; }
    }

    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width)
        {
            Width = width;
        }

        public Unit Width { get; }
    }

    /// <summary>A row or column group of a table, with its header item and child groups.</summary>
    public class TableGroup
    {
        public string Name { get; set; }

        /// <summary>The group's header item.</summary>
        public ReportItemBase ReportItem { get; set; }

        public List<TableGroup> ChildGroups { get; } = new List<TableGroup>();

        public List<Grouping> Groupings { get; } = new List<Grouping>();
    }

    /// <summary>What a group's rows are grouped by; a null expression makes one row per data row.</summary>
    public class Grouping
    {
        public Grouping(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; }
    }
}
