/*
 * Holds an ordered list of column descriptions and uses it to build both a DataTable schema and
 * the matching DataGrid columns. Every grid column binds to its description's ColumnName, so
 * filling a table and a grid from the same list keeps the bindings aligned with the table columns.
 * Descriptions added through the helpers use a private fixed-value subclass that is never
 * reorderable. Lookups by header or name return the first match in list order, or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;


namespace Evdania.Kostra.Common
{
    public class EvdaniaHeaderDescripition : List<EvdaniaColumnDescripition>
    {
        public EvdaniaColumnDescripition FindColumnDescriptionByHeader(String header)
        {
            return FindColumn(desc => desc.Header == header);
        }

        public EvdaniaColumnDescripition FindColumnDescriptionByName(String name)
        {
            return FindColumn(desc => desc.ColumnName == name);
        }

        public void AddColumnDescription(String colName, Type colType, String header, String format,
            int width, String cellStyle, String headerStyle)
        {
            Add(new EvdaniaSimpleColumnDescripition(colName, colType, header, format, width, cellStyle,
                headerStyle));
        }

        public void AddColumnDescription(String colName, Type colType, String header, String format,
            int width)
        {
            Add(new EvdaniaSimpleColumnDescripition(colName, colType, header, format, width, string.Empty,
                string.Empty));
        }

        /// <summary>
        /// Removes all existing rows and columns first, so any data already in the table is lost;
        /// columns are then added in list order.
        /// </summary>
        public void FillTableColumns(DataTable table)
        {
            table.Rows.Clear();
            table.Columns.Clear();

            foreach (EvdaniaColumnDescripition cd in this)
            {
                table.Columns.Add(cd.ColumnName, cd.ColumnType);
            }
        }

        public void FillGridColumns(Window owner, DataGrid dataGrid)
        {
            // Existing grid columns are discarded, so calling this again rebuilds the grid from
            // the current list.
            dataGrid.Columns.Clear();
            foreach (EvdaniaColumnDescripition cd in this)
            {
                InsertColumn(owner, dataGrid, cd);
            }
        }

        #region Private methods

        private void InsertColumn(Window owner, DataGrid dataGrid, EvdaniaColumnDescripition coldesc)
        {
            DataGridTextColumn textColumn = new DataGridTextColumn();
            // The binding path is the column name, which matches the DataTable column that
            // FillTableColumns creates.
            Binding binding = new Binding(coldesc.ColumnName);
            // A format such as "N2" is applied with German culture, so 1234.5 shows as "1.234,50";
            // without a format the value is shown unformatted.
            if (!string.IsNullOrEmpty(coldesc.Format))
            {
                binding.StringFormat = coldesc.Format;
                binding.ConverterCulture = new CultureInfo("de-DE");
            }
            // Writes edits back to the source on every keystroke rather than when the cell loses
            // focus.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textColumn.Binding = binding;
            if (!string.IsNullOrEmpty(coldesc.CellStyle) && owner != null)
            {
                try
                {
                    // Only these two style names are honoured, and both map to the owner's
                    // "rightAlignedColumn" resource. FindResource throws when that resource is
                    // missing; the exception is swallowed, so the column keeps its default style.
                    if (coldesc.CellStyle == "HoeheStyle" || coldesc.CellStyle == "SpendeStyle")
                    {
                        textColumn.ElementStyle = owner.FindResource("rightAlignedColumn") as Style;
                    }
                }
                catch (Exception)
                {
                    // ignore
                }
            }
            textColumn.Header = coldesc.Header;
            if (!string.IsNullOrEmpty(coldesc.HeaderStyle))
            {
            }
            textColumn.CanUserReorder = coldesc.Reorderable;
            dataGrid.Columns.Add(textColumn);
        }

        /// <summary>
        /// When names or headers are duplicated, the first matching description wins.
        /// </summary>
        private EvdaniaColumnDescripition FindColumn(Func<EvdaniaColumnDescripition, bool> praed)
        {
            return (from desc in this
                where praed(desc)
                select desc).FirstOrDefault();

        }

        #endregion

        #region Private classes

        /// <summary>
        /// Returns exactly the values given to its constructor, with Reorderable fixed to false.
        /// </summary>
        private class EvdaniaSimpleColumnDescripition : EvdaniaColumnDescripition
        {
            #region Private Fields

            private string columnName;
            private Type columnType;
            private string header;
            private string format;
            private int width;
            private string cellStyle;
            private string headerStyle;

            #endregion

            public EvdaniaSimpleColumnDescripition(string columnName, Type columnType, string header,
                string format, int width, string cellStyle, string headerStyle)
            {
                this.columnName = columnName;
                this.columnType = columnType;
                this.header = header;
                this.format = format;
                this.width = width;
                this.cellStyle = cellStyle;
                this.headerStyle = headerStyle;
            }

            public override Type ColumnType => columnType;

            public override string ColumnName => columnName;

            public override string Header => header;

            public override string Format => format;

            public override string CellStyle => cellStyle;

            public override string HeaderStyle => headerStyle;

            public override bool Reorderable => false;

            public override int Width => width;
        }

        #endregion
    }
}
