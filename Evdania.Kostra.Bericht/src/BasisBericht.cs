/*
 * Defines the abstract report writer: each output format implements the start, end and write
 * primitives, and this class combines them into whole tables and sections. A table comes from one
 * of two sources. From a WPF DataGrid, the visible cell text is read in on-screen column order and
 * matched to an EvdaniaHeaderDescripition by header text. From an EvdaniaResultTable, typed values
 * are read for each described column. Every table is written as StartTable, a header block, one
 * StartRow/EndRow pair per data row, then EndTable, and a subclass can ask for the header before
 * each row.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Evdania.Kostra.Common;
using static Evdania.Kostra.Common.Logger;
using KostraSOLNEREX.Data;
using System.Data;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Media.Converters;

namespace Evdania.Kostra.Bericht
{
   /// <summary>
   /// Base Class for writing business reports like C1 or XML
   /// </summary>
   public abstract class BasisBericht
   {
      /// <summary>
      /// Culture used for number-to-text conversion in this class; set once by the constructor and
      /// exposed to subclasses through the CultureInfo property.
      /// </summary>
      private CultureInfo cultureInfo;
      #region abstract methods 

      public abstract bool Open();
      public abstract void Close();
      public abstract void Start(string reportName);
      public abstract void End(string reportName);
      public abstract void StartSection(string sectionName);
      /// <summary>
      /// Write start of subsection 
      /// </summary>
      public abstract void StartSubsection(string sectionName);
      /// <summary>
      /// Write end of section
      /// </summary>
      public abstract void EndSection(string sectionName);
      /// <summary>
      /// Write a string content with an attribute
      /// e.g. write parameter value together with a description found in dictionaky
      /// </summary>
      public abstract void WriteContent(string name, string content, string attrName, string attrContent);
      /// <summary>
      /// Wtite just Kommentar text in report
      /// </summary>
      public abstract void WriteComment(string comment);
      /// <summary>
      /// Write a kommentar text that is splited in two parts and between the parts ist an delimiter like tabulator
      /// </summary>
      public abstract void WriteSplitComment(string comment1, string comment2, string delimiter, int width);
      /// <summary>
      /// Write a text that indicates absents of a value
      /// e.g. not calculated
      /// </summary>
      public abstract void WriteNoValueContent(string content);

      protected abstract void StartTable(string tableName, EvdaniaHeaderDescripition headerDescription);
      protected abstract void EndTable(string tableName);
      protected abstract void StartTableHeader();
      protected abstract void EndTableHeader();
      protected abstract void StartRow();
      protected abstract void EndRow();
      protected abstract void WriteColumnHeader(EvdaniaColumnDescripition desc);
      /// <summary>
      /// Primitive that subclasses implement; the protected two-argument WriteCell overload further
      /// down picks the alignment and applies the column format before calling it.
      /// </summary>
      protected abstract void WriteCell(EvdaniaColumnDescripition desc, string content, HorizontalAlignment alignment);
      #endregion
      #region abstract construktor
      protected BasisBericht(CultureInfo cultureInfo)
      {
         this.cultureInfo = cultureInfo;
      }      
      #endregion
      #region Public methods
      /// <summary>
      /// The convenience overloads all end in the abstract four-argument string WriteContent,
      /// passing empty attribute name and content when none is given.
      /// </summary>
      public void WriteContent(string name, string content)
      {
         WriteContent(name, content, string.Empty, string.Empty);
      }
      public void WriteContent(string name, int value)
      {
         WriteContent(name, value, string.Empty, string.Empty);
      }
      /// <summary>
      /// Convert.ToString is called without a culture here, so an int is rendered with the thread's
      /// current culture rather than the report culture.
      /// </summary>
      public void WriteContent(string name, int value, string attrName, string attrContent)
      {
         WriteContent(name, Convert.ToString(value), attrName, attrContent);
      }
      /// <summary>
      /// Doubles use the report culture, so with a German culture 1234.5 is written as "1234,5".
      /// </summary>
      public void WriteContent(string name, double value, string attrName, string attrContent)
      {
         WriteContent(name,Convert.ToString(value,cultureInfo),attrName,attrContent);
      }
      public void WriteContent(string name, double value)
      {
         WriteContent(name, value, string.Empty, string.Empty);
      }
      /// <summary>
      /// By default a format reports no bitmap support and WriteBitmap does nothing; overriding
      /// both lets a format embed images.
      /// </summary>
      public virtual bool SupportsBitmap(string name)
      {
         return false;
      }
      public virtual  void WriteBitmap(string name, WriteableBitmap bmp, double width, double height)
      {
      }

      /// <summary>
      /// Asked once before each data row in both WriteTable overloads; returning true writes the
      /// header block again ahead of that row.
      /// </summary>
      protected virtual bool RewriteTableHeader()
      {
         return false;
      }

      public void WriteTable(string tableName, EvdaniaHeaderDescripition headerDescription, DataGrid dataGrid)
      {
         // The header is taken from the grid columns, so its cells line up with the cells WriteRow
         // later writes, which skips the same unmatched columns.
         StartTable(tableName, headerDescription);
         WriteTableHeader(headerDescription,dataGrid);       
         // Items.Count counts every bound item, not just realised rows; WriteRow brings each row
         // into view when it has not been created yet.
         int rowCount = dataGrid.Items.Count;
       
         for (int i = 0; i < rowCount; i++)
         {  
            if (RewriteTableHeader())
               WriteTableHeader(headerDescription,dataGrid);
            WriteRow( headerDescription, dataGrid, i);           
         }
         this.EndTable(tableName);
      }

      public virtual void WriteTable(string tableName, EvdaniaHeaderDescripition headerDescription, EvdaniaResultTable table)
      {
         StartTable(tableName,headerDescription);
         WriteTableHeader(headerDescription);

         // Cells are written in header-description order, not in the order of the table's columns.
         foreach(DataRow row in table.Rows)
         {
            if (RewriteTableHeader())
               WriteTableHeader(headerDescription);
            StartRow();
            foreach (EvdaniaColumnDescripition desc in headerDescription)
            {
               // Only double and string column types produce a cell; any other type is logged as
               // an error and no cell is written for it, so that row ends up one cell short.
               if (desc.ColumnType == typeof(double))
               {
                  double value = 0.0d;
                  table.ReadValue(row, desc.ColumnName, ref value);
                  // N1 gives one decimal with group separators, so with a German culture 12345.67
                  // becomes "12.345,7". The text then passes through the two-argument WriteCell,
                  // which applies desc.Format and right-aligns it.
                  WriteCell(desc, value.ToString("N1", CultureInfo));
               }
               else if (desc.ColumnType == typeof(string))
               {
                  string value = String.Empty;
                  table.ReadValue(row, desc.ColumnName, ref value);
                  WriteCell(desc, value, System.Windows.HorizontalAlignment.Left);
               }
               else
               {
                  Log.Error("Tabellenausgabe für Typ " + desc.ColumnType.Name + " noch nicht implementiert !!!");
               }
            }
            EndRow();
         }
         EndTable(tableName);
      }
      #endregion
      #region Protected Methods
      /// <summary>
      /// Every value is right-aligned. With no Format on the column the text is written unchanged;
      /// otherwise it goes through string.Format with Format as the composite pattern.
      /// </summary>
      protected void WriteCell(EvdaniaColumnDescripition desc, string value)
      {
         if (String.IsNullOrEmpty(desc.Format))
            WriteCell(desc,Convert.ToString(value, CultureInfo), HorizontalAlignment.Right);
         else
         {
            // A Format string that string.Format rejects, such as one with an unbalanced brace, is
            // logged and the raw value is written instead, so the row keeps its cell count.
            try
            {
               string content = string.Format(desc.Format, value);
               WriteCell(desc, content, HorizontalAlignment.Right);
            }
            catch (Exception ex)
            {
               Log.Warn("Fehler beim Schreiben der Zeile " + desc.Header, ex);
               WriteCell(desc,Convert.ToString(value, CultureInfo), System.Windows.HorizontalAlignment.Right);
            }
         }
      }

      /// <summary>
      /// Die Zeile des Grids; eine wegen Virtualisierung nicht erzeugte Zeile wird erst in die Ansicht geholt.
      /// </summary>
      protected static DataGridRow GetDataGridRow(DataGrid dataGrid, int row)
      {
         // With row virtualisation, ContainerFromIndex returns null for rows not yet realised.
         // Updating the layout and scrolling the item into view makes the grid create the
         // container, and the lookup is then repeated. The result can still be null, which callers
         // have to handle.
         DataGridRow dataGridRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(row);
         if (dataGridRow == null)
         {
            dataGrid.UpdateLayout();
            dataGrid.ScrollIntoView(dataGrid.Items[row]);
            dataGridRow = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(row);
         }
         return dataGridRow;
      }

      /// <summary>
      /// Numeric columns (double and int) are right-aligned; every other type is left-aligned.
      /// </summary>
      protected static HorizontalAlignment GetAlignment(EvdaniaColumnDescripition columnDescription)
      {
         HorizontalAlignment alignment;
         if (columnDescription.ColumnType == typeof(double))
         {
            alignment = System.Windows.HorizontalAlignment.Right;
         }
         else
         {
            if (columnDescription.ColumnType == typeof(int))
               alignment = System.Windows.HorizontalAlignment.Right;
            else
               alignment = System.Windows.HorizontalAlignment.Left;
         }
         return alignment;
      }
      /// <summary>
      /// Walks the grid by display index so cells come out in on-screen column order; an index for
      /// which FindColumn returns null is skipped.
      /// </summary>
      protected virtual void WriteRow(EvdaniaHeaderDescripition headerDescription, DataGrid dataGrid, int row)
      {
         StartRow();  
          
         for (int i = 0; i < dataGrid.Columns.Count; i++)
         {
            DataGridColumn column = FindColumn(dataGrid, i);
            if ( column != null)
            {
               //hole Spaltenbeschreibung aus Headerbeschreibung
               EvdaniaColumnDescripition headerColumnDescription = headerDescription.FindColumnDescriptionByHeader(column.Header.ToString());
               if (headerColumnDescription != null)
               {
                  //hole Wert aus Datagrid
                  try
                  {
                     // The value is the Text of the realised cell's TextBlock. A cell without a
                     // TextBlock, or a row that could not be realised, throws here; the exception
                     // is logged and that cell is left out.
                     DataGridRow dataGridRow = GetDataGridRow(dataGrid, row);
                     TextBlock textBlock = column.GetCellContent(dataGridRow) as TextBlock;
                     WriteCell(headerColumnDescription, textBlock.Text, GetAlignment(headerColumnDescription));
                  }               
                  catch (Exception ex)
                  {
                     Log.Warn("Fehler beim Schreiben der Zeile", ex);
                  }
               }
            }
         }
         EndRow();
      }
      
      private void WriteTableHeader(EvdaniaHeaderDescripition headerDesc)
      {            
         StartTableHeader();
         foreach (EvdaniaColumnDescripition desc in headerDesc)
         {
            WriteColumnHeader(desc);
         }
         EndTableHeader();
      }

      /// <summary>
      /// Grid columns whose header is not in the description are logged at info level and get no
      /// header cell, matching WriteRow.
      /// </summary>
      private void WriteTableHeader(EvdaniaHeaderDescripition headerDescription, DataGrid dataGrid)
      {
         StartTableHeader();

         for (int i = 0; i < dataGrid.Columns.Count; i++)
         {
            DataGridColumn column = FindColumn(dataGrid, i);
            if (column != null)
            {
               EvdaniaColumnDescripition columnDescription = headerDescription.FindColumnDescriptionByHeader(column.Header.ToString());
               if (columnDescription != null)
               {
                  WriteColumnHeader(columnDescription);
               }
               else
                  Log.Info(column.Header.ToString() + " in Headerbeschreibung nicht gefunden !");
            }
         }
         EndTableHeader();
      }
      #endregion

      /// <summary>
      /// Finds the column whose DisplayIndex equals displayIndex, because dataGrid.Columns keeps
      /// declaration order while columns may be reordered on screen. Returns null, and logs it,
      /// when no column matches. A value that cannot be converted to int is logged and the search
      /// continues.
      /// </summary>
      public static DataGridColumn FindColumn(DataGrid dataGrid, int displayIndex)
      {
         DataGridColumn returnDataGridColumn = null;
         foreach (DataGridColumn column in dataGrid.Columns)
         {
            object value = column.GetValue(DataGridColumn.DisplayIndexProperty);
            try
            {
               if (Convert.ToInt32(value) == displayIndex)
               {
                  returnDataGridColumn = column;
                  break;
               }
            }
            catch (Exception ex)
            {
               Log.Warn("Fehler beim Suchen der Spalte mit dem Displayindex " + displayIndex.ToString() + "!", ex);
            }
         }
         if (returnDataGridColumn == null)
            Log.Info(" Spalte mit dem Displayindex " + displayIndex.ToString() + " nicht ggfunden !");
         return returnDataGridColumn;
      }
      /// <summary>
      /// Write the base values used for the calculation as a table
      /// </summary>
      public void WriteGrunddatenSection(Grunddaten grunddaten, Berechnung berechnung)
      {
         // The introductory sentence goes through WriteNoValueContent, the plain-text primitive,
         // before the table is written.
         WriteNoValueContent("Für die Berechnung wurden folgende Grundwerte verwendet:");
        
         WriteGrunddaten(grunddaten,berechnung);
      }

      private void WriteGrunddaten(Grunddaten grunddaten, Berechnung berechnung)
      {
         // Builds this table without the DataGrid path: a fixed header, then two rows, one for the
         // annual and one for the hundred-year return period.
         EvdaniaHeaderDescripition headerDesc = CreateGrunddatenHeader(berechnung);
         this.StartTable("Grunddaten", headerDesc);
         this.WriteTableHeader(headerDesc);
         WriteWiederkehrzeit(EWiederkehrzeit.Jaehrlich, headerDesc, grunddaten, berechnung);
         WriteWiederkehrzeit(EWiederkehrzeit.AlleHundertJahre, headerDesc, grunddaten, berechnung);
         EndTable("Grunddaten");
      }

      /// <summary>
      /// One string column named "Wiederkehrzeit" with width 22, then one double column per stufe
      /// from DauerstufenManager, named by Convert.ToString(stufe), formatted as "{0:0.00}" and 12
      /// wide.
      /// </summary>
      private EvdaniaHeaderDescripition CreateGrunddatenHeader(Berechnung berechnung)
      {
         //Header
         EvdaniaHeaderDescripition headerDesc = new EvdaniaHeaderDescripition();
         headerDesc.AddColumnDescription("Wiederkehrzeit", typeof(string), "Wiederkehrintervall", string.Empty, 22);
         
         foreach (double stufe in DauerstufenManager.GetGrundwertStufen(berechnung))
         {
            headerDesc.AddColumnDescription(Convert.ToString(stufe), typeof(double),
                                            DauerstufenManager.GetBeschreibung(stufe), "{0:0.00}", 12);
         }
         return headerDesc;
      }

      /// <summary>
      /// Writes one row: the abbreviation of the return period, then one cell per stufe. Cells are
      /// looked up by column name, so a name that is not found leaves that cell out, and a missing
      /// "Wiederkehrzeit" column leaves the row empty.
      /// </summary>
      protected virtual void WriteWiederkehrzeit(EWiederkehrzeit wiederkehrzeit, EvdaniaHeaderDescripition headerDesc, Grunddaten grunddaten, Berechnung berechnung)
      {
         this.StartRow();
         EvdaniaColumnDescripition wiederkehrColumn = headerDesc.FindColumnDescriptionByName("Wiederkehrzeit");
         if (wiederkehrColumn != null)
         {
            string abk = Wiederkehrzeiten.GetAbkuerzung(Wiederkehrzeiten.GetWiederkehrzeit(wiederkehrzeit));
            WriteCell(wiederkehrColumn, abk, HorizontalAlignment.Left);
            foreach (double stufe in DauerstufenManager.GetGrundwertStufen(berechnung))
            {
               // The stufe is truncated to int both for the Klassenfaktor lookup and for the
               // column name; a whole stufe such as 15.0 gives "15", the same name
               // CreateGrunddatenHeader assigned.
               int stufeInt = (int)(stufe);
               string valueDesc = grunddaten.GetKlassenfaktorValueDescription(wiederkehrzeit, stufeInt);
               EvdaniaColumnDescripition valueColumn = headerDesc.FindColumnDescriptionByName(Convert.ToString(stufeInt));
               if (valueColumn != null)
               {
                  WriteCell(valueColumn, valueDesc);
               }
            }
         }
         this.EndRow();
      }
      /// <summary>
      /// Gives subclasses the constructor's culture; the table writers above also use it for N1
      /// formatting.
      /// </summary>
      protected CultureInfo CultureInfo
      {
         get { return cultureInfo; }
      }
   }
}
