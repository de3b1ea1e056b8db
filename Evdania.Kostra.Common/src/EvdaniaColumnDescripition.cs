/*
 * Abstract description of one table column: subclasses must supply the column name and value type,
 * and every other setting has a default derived from them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evdania.Kostra.Common
{
    public abstract class EvdaniaColumnDescripition
    {
        public virtual string Header => ColumnName;

        public virtual string Format => string.Empty;

        public virtual string CellStyle => string.Empty;

        public virtual string HeaderStyle => string.Empty;

        public abstract Type ColumnType { get; }

        public abstract string ColumnName { get; }

        public virtual bool Reorderable => true;

        /// <summary>
        /// Defaults to the header length in characters, so header "Name" gives 4.
        /// </summary>
        public virtual int Width => Header.Length;

        protected EvdaniaColumnDescripition()
        {
        }
    }
}
