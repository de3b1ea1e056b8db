/*
 * Extends DataTable with typed read, write and lookup helpers that report failure through a bool
 * instead of throwing. The public ReadValue overloads resolve a column by name and pass it to
 * protected helpers, which convert the cell and leave the ref argument unchanged on failure.
 * FindRow uses IsValue to find the first row whose cell equals a string. The helpers catch
 * exceptions and log them through Logger.Log.Fatal.
 */
using System;
using System.Linq;
using System.Data;

namespace Evdania.Kostra.Common
{
    public class EvdaniaResultTable : DataTable
    {
        public EvdaniaResultTable(string name)
            : base(name)
        {

        }
        #region Read Values

        /// <summary>
        /// Liest den Wert aus der Datenzeile 
        /// </summary>
        /// <returns>false, falls die Spalte nicht existiert oder der Wert nicht gelesen werden kann</returns>
        public bool ReadValue(DataRow row, string columnName, ref double value)
        {
            bool valueRead = false;
            // An unknown column name returns false here without logging, unlike a failed
            // conversion in the helper.
            var column = FindColumn(columnName);
            if (column != null)
            {
                valueRead = ReadValue(row, column, ref value);
            }
            return valueRead;
        }

        // Reads a string value from the given row object
        public bool ReadValue(DataRow row, string columnName, ref string value)
        {
            bool valueRead = false;
            var column = FindColumn(columnName);
            if (column != null)
            {
                valueRead = ReadValue(row, column, ref value);
            }
            return valueRead;
        }

        #endregion Read Values

        #region Selection

        protected DataRow FindRow(string columnName, string value)
        {
            // Rows are scanned in table order and the first match or null is returned; IsValue
            // runs for each row, so a missing column logs once per row scanned.
            return this.AsEnumerable().Where(r => IsValue(r, columnName, value)).FirstOrDefault();
        }

        protected DataColumn FindColumn(string columnName)
        {
            // Matches ColumnName exactly and case-sensitively, returning null when no column has
            // that name.
            return Columns.Cast<DataColumn>().Where(c => c.ColumnName == columnName).FirstOrDefault();
        }

        #endregion

        #region Update Values

        /// <summary>
        /// Übergabe einer Gleitkommazahl
        /// </summary>
        protected bool UpdateValue(DataRow row, string columnName, double value)
        {
            bool valueUpdated = false;
            try
            {
                // The assignment throws if the column is missing or the value cannot be stored in
                // the column's type; the exception is logged and false is returned.
                row[columnName] = value;
                valueUpdated = true;
            }
            catch (Exception e)
            {
                Logger.Log.Fatal("UpdateValue", e);
            }

            return valueUpdated;
        }

        protected bool IsValue(DataRow row, string columnName, String value)
        {
            bool res = false;
            try
            {
                // string.Equals(object) is true only when the cell holds a string with the same
                // characters, so a numeric or DBNull cell never matches "5"; a null value throws
                // and ends up as false.
                res = value.Equals(row[columnName]);
            }
            catch (Exception e)
            {
                Logger.Log.Fatal("IsValue", e);
            }

            return res;
        }

        /// <summary>
        /// Übergabe einer ganzen Zahl
        /// </summary>
        protected bool UpdateValue(DataRow row, string columnName, int value)
        {
            bool valueUpdated = false;
            try
            {
                row[columnName] = value;
                valueUpdated = true;
            }
            catch (Exception e)
            {
                Logger.Log.Fatal("UpdateValue", e);
            }

            return valueUpdated;
        }

        protected bool UpdateValue(DataRow row, string columnName, string value)
        {
            bool valueUpdated = false;
            try
            {
                row[columnName] = value;
                valueUpdated = true;
            }
            catch (Exception e)
            {
                Logger.Log.Fatal("UpdateValue", e);
            }

            return valueUpdated;
        }

        #endregion Update Values

        #region Read helper

        /// <summary>
        /// Liest den Wert aus der Datenzeile 
        /// </summary>
        /// <returns>false, falls der Wert nicht gelesen werden kann</returns>
        protected bool ReadValue(DataRow row, DataColumn column, ref double value)
        {
            bool valueRead = false;
            try
            {
                value = Convert.ToDouble(row[column]);
                valueRead = true;
            }
            catch (Exception e)
            {
                Logger.Log.Fatal("ReadValue", e);
            }

            return valueRead;
        }

        // Reads a string value from the given row object
        protected bool ReadValue(DataRow row, DataColumn column, ref string value)
        {
            bool valueRead = false;
            try
            {
                object o = row[column];
                // A null or DBNull cell returns false without logging and leaves value unchanged;
                // any other cell object is read through its ToString.
                if (o != null && o != DBNull.Value)
                {
                    valueRead = true;
                    value = o.ToString();
                }
            }
            catch (Exception e)
            {
                Logger.Log.Fatal("ReadValue", e);
            }

            return valueRead;
        }

        #endregion Read helper
    }
}
