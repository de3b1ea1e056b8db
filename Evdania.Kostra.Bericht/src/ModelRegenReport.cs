/*
 * Builds a PDF for one model rain: a metadata table, a chart image and a table of intervals with
 * their precipitation depths. MakeDocument is the only filled entry point; it first stores the
 * descriptive values in fields because the CreateMetaData override reads them, then adds header,
 * title, metadata, data area and footer in page order before generating and exporting the
 * document. The interval rows come straight from the items of a WPF DataGrid, each expected to be
 * a ModelRegenZeile.
 */
using System;
using System.IO;

using C1.C1Preview;
using System.Drawing;
using System.Windows.Media;
using KostraSOLNEREX.Data;
using System.Windows.Controls;


namespace Evdania.Kostra.Bericht
{
    public class ModelRegenReport : C1ReportBase
    {
        /// <summary>
        /// Set by the constructor; no code in this class reads it.
        /// </summary>
        private Grunddaten m_grunddaten;
        /// <summary>
        /// The fields below are filled only by MakeDocument and are read by CreateMetaData, so
        /// CreateMetaData must not run before MakeDocument has assigned them.
        /// </summary>
        private String dauer;
        private String wkz;
        private double dauerPerInterval;
        private String gesamtRegenhoehe;
        private String modellregenTyp;

        public ModelRegenReport(Grunddaten grunddaten, Location location,
                           GrundSchluessel schluessel, string strBemerkung,
                           EKOSTRABerechnungsverfahren verfahren)
            : base(schluessel, location, strBemerkung, verfahren)
        {
            m_grunddaten = grunddaten;
        }

        #region Methoden

        /// <summary>
        /// Methode zum Erstellen des Modellregen-Berichts als PDF File
        /// </summary>
        /// <param name="strDateiName">Dateiname und Pfad, in welchen die Datei erstellt werden soll.</param>
        public void MakeDocument(System.Drawing.Image image, DataGrid dataGrid, string strDateiName, String dauer, String wkz, double dauerPerInterval, String gesamtRegenhoehe, String modellregenTyp)
        {
            // These assignments have to come before CreateMetaData, which prints the fields; if
            // the override ran first, dauer would still be null and its ToString call would throw.
            this.dauer = dauer;
            this.wkz = wkz;
            this.dauerPerInterval = dauerPerInterval;
            this.gesamtRegenhoehe = gesamtRegenhoehe;
            this.modellregenTyp = modellregenTyp;
            CreatePageHeader();

            CreateTitle("Modellregen", string.Empty, false);

            CreateMetaData();

            CreateDataArea(image,dataGrid);

            CreatePageFooter(true, false);
            document.Generate();
            document.Export(strDateiName, C1.C1Preview.Export.ExportProviders.PdfExportProvider, null as OutputRange, false);
        }


        #endregion

        #region Protected Methoden

        public override void CreateOldLayoutDocument(string strDateiName, RegenSpenden daten)
        {
        }

        protected override void CreateMetaData()
        {
            RenderTable metaTable = new RenderTable();
            metaTable.Style.Font = FontUeberschrift3;
            metaTable.Style.GridLines.All = LineDef.Empty;
            metaTable.Width = Unit.Auto;
            metaTable.ColumnSizingMode = TableSizingModeEnum.Auto;
            metaTable.RowSizingMode = TableSizingModeEnum.Auto;

            // hier die Spalten etwas kleiner mit einem 30mm Inhaltsbereich löschen für die Seitennummerierung

            metaTable.Cols[0].Width = "35.5mm";
            metaTable.Cols[1].Width = "2.0mm";
            // The third column gets the width that remains after both margins, the 30-mm numbering
            // area and the 2-mm column, e.g. with a Width.Value of 210 and margin Values of 2
            // each: 210 - 10 * 4 - 30 - 2 = 138, written as "138mm".
            metaTable.Cols[2].Width = ((document.PageLayout.PageSettings.Width.Value - 10 * (document.PageLayout.PageSettings.LeftMargin.Value + document.PageLayout.PageSettings.RightMargin.Value)) - 30 - 2).ToString() + "mm";


            // Eleven rows are sized because rows 0 to 10 are used, including the blank spacer rows
            // 4 and 10.
            for (int i = 0; i < 11; i++)
            {
                metaTable.Rows[i].Height = "4.0mm";
            }

            metaTable.Cells[0, 0].Text = "Rasterfeld";
            metaTable.Cells[0, 1].Text = ":";
            metaTable.Cells[0, 2].Text = String.Format("Spalte {0}, Zeile {1}", m_schluessel.Spalte, m_schluessel.Zeile);

            metaTable.Cells[1, 0].Text = "Ortsname";
            metaTable.Cells[1, 1].Text = ":";
            // Without a location the place cell is set to an empty string, so the row is still
            // printed.
            if (m_location != null) // Ghost-Wert
                metaTable.Cells[1, 2].Text = m_location.BerichtsName;
            else
                metaTable.Cells[1, 2].Text = string.Empty;

            metaTable.Cells[2, 0].Text = "Zeitspanne";
            metaTable.Cells[2, 1].Text = ":";
            metaTable.Cells[2, 2].Text = EnumConversion.GetZeitspanneBeschreibung(m_schluessel.Jahresabschnitt);

            metaTable.Cells[3, 0].Text = "Berechnungsmethode";
            metaTable.Cells[3, 1].Text = ":";
            metaTable.Cells[3, 2].Text = EnumConversion.GetVerfahrenBeschreibung(m_verfahren);

            metaTable.Cells[4, 0].Text = "      ";

            metaTable.Cells[5, 0].Text = "Modellregentyp";
            metaTable.Cells[5, 1].Text = ":";
            metaTable.Cells[5, 2].Text = modellregenTyp;

            metaTable.Cells[6, 0].Text = "Regendauer";
            metaTable.Cells[6, 1].Text = ":";
            metaTable.Cells[6, 2].Text = dauer.ToString();

            metaTable.Cells[7, 0].Text = "Wiederkehrzeit";
            metaTable.Cells[7, 1].Text = ":";
            metaTable.Cells[7, 2].Text = wkz;

            metaTable.Cells[8, 0].Text = "Intervalldauer";
            metaTable.Cells[8, 1].Text = ":";
            // dauerPerInterval uses the current culture's number format, unlike the strings passed
            // in, which are printed as given with a unit appended.
            metaTable.Cells[8, 2].Text = dauerPerInterval.ToString() + " min";

            metaTable.Cells[9, 0].Text = "Gesamtregenhöhe";
            metaTable.Cells[9, 1].Text = ":";
            metaTable.Cells[9, 2].Text = gesamtRegenhoehe + " mm";

            metaTable.Cells[10, 0].Text = "      ";

            document.Body.Children.Add(metaTable);
        }

        /// <summary>
        /// Puts the chart image above a table whose row 0 is a header, repeated on each page, and
        /// whose rows 1 to Count hold one grid item each; an empty grid leaves only the header.
        /// </summary>
        private void CreateDataArea(System.Drawing.Image image, DataGrid dataGrid)
        {                     
            RenderImage renderImage = new RenderImage();         
            renderImage.Image = image;
            renderImage.Height = "70mm";
            renderImage.Style.ImageAlign.AlignHorz = ImageAlignHorzEnum.Center;
            

            // The left padding shifts the 70-mm-high image toward the page middle.
            renderImage.Style.Padding.Left = "47mm";

            document.Body.Children.Add(renderImage);

            RenderTable contentTable = new RenderTable();
            contentTable.Stacking = StackingRulesEnum.BlockTopToBottom;
            contentTable.Style.Padding.Top = "1cm";
            contentTable.Style.Font = FontUeberschrift3;
            contentTable.Style.GridLines.All = GridLines;
            contentTable.Width = Unit.Auto;
            contentTable.ColumnSizingMode = TableSizingModeEnum.Auto;
            contentTable.RowSizingMode = TableSizingModeEnum.Auto;
            
            contentTable.RowGroups[0, 1].PageHeader = true;
            contentTable.RowGroups[0, 1].Style.BackColor = HeadColor;

            contentTable.Cols[0].Width = "16.0mm";
            contentTable.Cols[1].Width = "15mm";
            contentTable.Cols[2].Width = "15.0mm";
            contentTable.Cols[3].Width = "33.0mm";

            contentTable.Rows[0].Height = "8mm";

            // Data row i+1 corresponds to grid item i, so the loop runs to Count inclusive to
            // cover the offset by the header row.
            for (int i = 1; i < dataGrid.Items.Count + 1; i++)
            {
                contentTable.Rows[i].Height = "4.0mm"; 
            }

            TableCell cell;           
            cell = contentTable.Cells[0, 0];
            cell.Text = "Intervall";
            cell.Style.TextAlignHorz = AlignHorzEnum.Center;
            cell.Style.TextAlignVert = AlignVertEnum.Center;

            cell = contentTable.Cells[0, 1];
            // The embedded line break sets the unit on a second header line, which is why row 0 is
            // 8 mm tall.
            cell.Text = "von \r\n [min]";
            cell.Style.TextAlignHorz = AlignHorzEnum.Center;
            cell.Style.TextAlignVert = AlignVertEnum.Center;

            cell = contentTable.Cells[0, 2];
            cell.Text = "bis \r\n [min]";
            cell.Style.TextAlignHorz = AlignHorzEnum.Center;
            cell.Style.TextAlignVert = AlignVertEnum.Center;

            cell = contentTable.Cells[0, 3];
            cell.Text = "Niederschlagshöhe \r\n [mm]";
            cell.Style.TextAlignHorz = AlignHorzEnum.Center;
            cell.Style.TextAlignVert = AlignVertEnum.Center;

            for (int i = 0; i < dataGrid.Items.Count; i++)
            {
                // The cast throws InvalidCastException if an item is not a ModelRegenZeile.
                ModelRegenZeile feld = (ModelRegenZeile)dataGrid.Items[i];


                for (int j = 0; j < 4; j++)
                {
                       cell = contentTable.Cells[i + 1, j];
                    
                       if (j == 0)
                       {
                           cell.Text = feld.Nummer.ToString();
                       }
                       else if (j == 1)
                       {
                           cell.Text = feld.Start.ToString();
                       }
                       else if (j == 2)
                       {
                           cell.Text = feld.Ende.ToString();
                       }
                       else if (j == 3)
                       {
                           // The depth is rounded to two places and formatted with the current
                           // culture, e.g. 3.456 becomes "3.46" and 0.5 becomes "0.50" with a
                           // point separator; "##0" prints at least one integer digit.
                           cell.Text = Math.Round(feld.Hoehe, 2).ToString("##0.00");
                       }

                       cell.Style.TextAlignHorz = AlignHorzEnum.Right;
                       cell.CellStyle.Padding.Right = strPaddingValueCell;                    
                }               
            }
            // The fixed X offset places the table horizontally instead of leaving it at the left
            // margin.
            contentTable.X = "72mm";

            document.Body.Children.Add(contentTable);
        }
        

        #endregion
    }
}
