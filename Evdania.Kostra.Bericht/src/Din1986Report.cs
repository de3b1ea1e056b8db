/*
 * Builds a PDF of design rain intensities for roofs and property areas from a RegenSpenden set and
 * a Grunddaten object. CreateOldLayoutDocument is the single entry point: it appends header,
 * title, metadata, the rain blocks and the base-value table to the inherited document in that
 * order, then generates and exports it. CreateDataArea reads fixed positions of daten.Regenwerte
 * at durations 5, 10 and 15 and hands each pair of formatted values to CreateRegenDauerBlock.
 * CreateGrunddaten reads only the Grunddaten given to the constructor.
 */
using System;
using C1.C1Preview;
using System.Drawing;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;


namespace Evdania.Kostra.Bericht
{
    /// <summary>
    /// Klasse zum erzeugen von Reports im pdf-Format nach DIN 1986-100 2016-12,
    /// wenn das Erweiterungspaket (IFNEU) vorhanden ist.
    /// </summary>
    public class Din1986Report : C1ReportBase
    {
        /// <summary>
        /// Source of the class factors and base depths shown by CreateGrunddaten; the constructor
        /// sets it.
        /// </summary>
        private Grunddaten m_grunddaten;
        /// <summary>
        /// Das Symbol l/(s*ha).
        /// </summary>
        private const string m_Unit = "l / (s · ha)";
        /// <summary>
        /// Bold 10-point font for the duration block titles and the footnote text.
        /// </summary>
        protected System.Drawing.Font FontUeberschrift3Fett = new Font(FontString, 10, FontStyle.Bold);

        #region Konstruktor

        /// <summary>
        /// Konstruktor. Initialisiert die Parameter.
        /// </summary>
        public Din1986Report(Grunddaten grunddaten, Location location,
                           GrundSchluessel schluessel, string strBemerkung,
                           EKOSTRABerechnungsverfahren verfahren)
            : base(schluessel, location, strBemerkung, verfahren)
        {
            m_grunddaten = grunddaten;
        }

        #endregion

        #region Override Methoden


        /// <summary>
        /// Body objects are stacked in the order they are added, so the call order here is the page
        /// order; strDateiName is the full target path of the PDF.
        /// </summary>
        public override void CreateOldLayoutDocument(string strDateiName, RegenSpenden daten)
        {
            CreatePageHeader();
            CreateTitle("Berechnungsregenspenden für Dach- und Grundstücksflächen", "nach DIN 1986-100:2016-12", false);
           
            CreateMetaData();

            CreateDataArea(daten);

            CreateGrunddaten();

            CreatePageFooter(true, false);
            document.Generate();
            document.Export(strDateiName, C1.C1Preview.Export.ExportProviders.PdfExportProvider, null as OutputRange, false);
        }

        #endregion

        #region Private Methoden

        private void CreateDachBemerkung()
        {
            // The footnote is given as a complete RTF string, so its font, size and superscript
            // marker come from the RTF itself; the Style font set below applies around it.
            RenderRichText text = new RenderRichText(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fnil\fcharset0 Calibri;}}{\*\generator Msftedit 5.41.21.2510;}\viewkind4\uc1\pard\sa200\sl276\slmult1\lang7\super\fs20 1\lang1031 )\nosupersub  \lang7 Nach DIN 1986-100:2016-12 werden die Berechnungsregenspenden f\'fcr die obere Klassengrenze berechnet.\f1\fs22\par}");
            text.Style.Font = FontUeberschrift3Fett;
            text.Style.Spacing.Top = "0.5cm";
            text.Width = "parent";
           
            document.Body.Children.Add(text);
        }

        /// <summary>
        /// Writes a roof section with one 5-minute block, then a property section with 5-, 10- and
        /// 15-minute blocks; every value is formatted "N1" in m_culture, e.g. 312.456 becomes
        /// "312,5" under a German culture.
        /// </summary>
        private void CreateDataArea(RegenSpenden daten)
        {
            RenderRichText text = new RenderRichText(@"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fnil\fcharset0 Calibri;}}{\*\generator Msftedit 5.41.21.2510; }\viewkind4\uc1\pard\sa200\sl276\slmult1\lang7\b\fs24 Berechnungsregenspenden f\'fcr Dachfl\'e4chen\f1}");
            text.Style.Spacing.Top = "0.5cm";
            text.Width = "parent";
            document.Body.Children.Add(text);

           // hn2D5n1ODach
            string value1 = String.Empty;
            string value2 = String.Empty;

            // The Regenwerte index selects the data series by position and GetRnForDauer takes the
            // duration in minutes; an index outside the list throws.
            value1 = daten.Regenwerte[3].GetRnForDauer(5).ToString("N1", m_culture);
          

          //  n100D5n30 Überflutungsnachweis Dach!
            value2 = daten.Regenwerte[8].GetRnForDauer(5).ToString("N1", m_culture);
          

            // The symbol strings keep a literal backslash before sub so they reach RenderRichText
            // as a control word.
            CreateRegenDauerBlock("Maßgebende Regendauer 5 Minuten", 
                                  "Bemessung",
                                  "r\\sub 5,5",
                                  "Jahrhundertregen",
                                  "r\\sub 5,100",
                                  value1,
                                  value2);


            RenderText text1 = new RenderText();
            text1.Style.Font = FontUeberschrift2Bold;
            text1.Style.Spacing.Top = "0.5cm";
            text1.Width = "parent";
            text1.Text = "Berechnungsregenspenden für Grundstücksflächen";
            
            document.Body.Children.Add(text1);           
            
           
            // hn2D5n1OGrund value1
            // n100D5n30 Überflutungsnachweis Grund
            value1 = daten.Regenwerte[1].GetRnForDauer(5).ToString("N1", m_culture);
            // The property blocks reuse the same two series for all three durations and change
            // only the duration passed to GetRnForDauer.
            value2 = daten.Regenwerte[6].GetRnForDauer(5).ToString("N1", m_culture);
            


           CreateRegenDauerBlock("Maßgebende Regendauer 5 Minuten",
                                 "Bemessung", 
                                 "r\\sub 5,2", 
                                 "Überflutungsprüfung", 
                                 "r\\sub 5,30", 
                                 value1, 
                                 value2);

            // hn2D10n1ODach
            value1 = daten.Regenwerte[1].GetRnForDauer(10).ToString("N1", m_culture);
          
           // n100D10n30
            value2 = daten.Regenwerte[6].GetRnForDauer(10).ToString("N1", m_culture);
            

            CreateRegenDauerBlock("Maßgebende Regendauer 10 Minuten", 
                                 "Bemessung", 
                                 "r\\sub 10,2", 
                                 "Überflutungsprüfung", 
                                 "r\\sub 10,30", 
                                 value1, 
                                 value2);

            // hn2D15n1ODach

            value1 = daten.Regenwerte[1].GetRnForDauer(15).ToString("N1", m_culture);
          
           // n100D15n30
            value2 = daten.Regenwerte[6].GetRnForDauer(15).ToString("N1", m_culture);
           

            CreateRegenDauerBlock("Maßgebende Regendauer 15 Minuten", 
                                  "Bemessung", 
                                  "r\\sub 15,2", 
                                  "Überflutungsprüfung", 
                                  "r\\sub 15,30", 
                                  value1, 
                                  value2);
        }

        /// <summary>
        /// Adds a bold title and beneath it a borderless two-row table: description, symbol, "=",
        /// value, unit. strValue1 and strValue2 are printed as given, so formatting is the caller's
        /// job.
        /// </summary>
        private void CreateRegenDauerBlock(String strTitel, 
                                           String strDescr1,
                                           String strDescDauerWKZ1, 
                                           String strDescr2,
                                           String strDescDauerWKZ2,
                                           String strValue1,
                                           String strValue2)
        {
            RenderText title = new RenderText();
            title.Style.Font = FontUeberschrift3;
            title.Style.Spacing.Bottom = "0.2cm";
            title.Width = "parent";
            title.Style.Font = FontUeberschrift3Fett;

            title.Text = strTitel;
            document.Body.Children.Add(title);            
           

            // Auto width with fixed column widths keeps the "=" and value columns aligned from
            // block to block.
            RenderTable tab = new RenderTable();
            tab.Style.Font = FontUeberschrift3;
            tab.Style.GridLines.All = LineDef.Empty;
            tab.Width = Unit.Auto;
            tab.ColumnSizingMode = TableSizingModeEnum.Auto;
            tab.RowSizingMode = TableSizingModeEnum.Auto;

            tab.Cols[0].Width = "33.5mm";
            tab.Cols[1].Width = "7.0mm";
            tab.Cols[2].Width = "2.0mm";
            tab.Cols[3].Width = "13.0mm";
            tab.Cols[4].Width = "65.0mm";

            for (int i = 0; i < 4; i++)
            {
                tab.Rows[i].Height = "4.0mm";
            }


            tab.Cells[0, 0].Text = strDescr1;
            // The symbol cell holds a rich-text object instead of plain text so the markup in the
            // symbol string is interpreted.
            tab.Cells[0, 1].RenderObject = new RenderRichText(strDescDauerWKZ1);
            tab.Cells[0, 2].Text = "=";

            TableCell cell = tab.Cells[0, 3];
            cell.Text = strValue1;
            // The left padding separates the number from the "=" column.
            cell.CellStyle.Padding.Left = "2mm";

            tab.Cells[0, 4].Text = m_Unit;

            tab.Cells[1, 0].Text = strDescr2;
            tab.Cells[1, 1].RenderObject = new RenderRichText(strDescDauerWKZ2);
            tab.Cells[1, 2].Text = "=";

            TableCell cell2 = tab.Cells[1, 3];
            cell2.Text = strValue2;
            cell2.CellStyle.Padding.Left = "2mm";

            tab.Cells[1, 4].Text = m_Unit;

            document.Body.Children.Add(tab);
        }

        /// <summary>
        /// Builds a 6-row, 4-column table: rows 0-1 and columns 0-1 are header groups repeated on
        /// new pages, rows 2-3 belong to return period "1 a", rows 4-5 to "100 a", and columns 2
        /// and 3 hold the 15- and 60-minute values.
        /// </summary>
        private void CreateGrunddaten()
        {
            RenderArea area = new RenderArea();
            area.Style.Spacing.Bottom = "5mm";
            area.Stacking = StackingRulesEnum.BlockLeftToRight;

            RenderText text = new RenderText();
            text.Style.Font = FontUeberschrift3;
            text.Style.Spacing.Top = "0.5cm";
            text.Style.Spacing.Bottom = "0.2cm";
            text.Width = "parent";

            text.Text = "Für die Berechnung wurden folgende Grundwerte verwendet:";
            document.Body.Children.Add(text);

            RenderTable tab = new RenderTable();
            tab.Width = "14.0cm";

            tab.Style.Font = FontTabelle;
            tab.Style.TextAlignHorz = AlignHorzEnum.Center;
            tab.Style.TextAlignVert = AlignVertEnum.Center;
            tab.Style.GridLines.All = GridLines;

            tab.RowGroups[0, 2].PageHeader = true;
            tab.RowGroups[0, 2].Style.BackColor = HeadColor;
            tab.ColGroups[0, 1].PageHeader = true;
            tab.ColGroups[0, 1].Style.BackColor = HeadColor;

            String rowHeight = "4.0mm";

            // "Dauerstufe" spans columns 2 and 3, and row 1 below it names the two durations.
            TableCell cell = tab.Cells[0, 2];
            cell.SpanCols = 2;
            cell.CellStyle.BackColor = HeadColor;
            cell.Text = "Dauerstufe";

            TableCell wi = tab.Cells[0, 0];
            wi.SpanRows = 2;
            wi.CellStyle.BackColor = HeadColor;
            wi.Text = "Wiederkehrintervall";

            TableCell value = tab.Cells[0, 1];
            value.SpanRows = 2;
            value.CellStyle.BackColor = HeadColor;
            value.Text = "Klassenwerte";




            tab.Cells[1, 2].Text = "15 min";
            tab.Cells[1, 3].Text = "60 min";

            // Each return period label spans two rows, one for its factor and one for its depth.
            TableCell cellEinJahr = tab.Cells[2, 0];
            cellEinJahr.SpanRows = 2;
            cellEinJahr.Text = "1 a";

            TableCell cellHundertJahre = tab.Cells[4, 0];
            cellHundertJahre.SpanRows = 2;
            cellHundertJahre.Text = "100 a";

            // The assignment chain writes the same label into both return-period groups.
            tab.Cells[4, 1].Text = tab.Cells[2, 1].Text = "Faktor [-]";
            tab.Cells[5, 1].Text = tab.Cells[3, 1].Text = "hN [mm]";

            EWiederkehrzeit[] wiederkehrzeiten = new EWiederkehrzeit[] { EWiederkehrzeit.Jaehrlich, EWiederkehrzeit.AlleHundertJahre };

            int[] dauerstufen = new int[] { 15, 60 };



            // The nested loop fills the value cells column by column: for 15 minutes, spalte is 2,
            // Jaehrlich writes rows 2 and 3, AlleHundertJahre rows 4 and 5; zeile then resets to 2
            // and spalte becomes 3 for 60 minutes.
            int zeile = 2;
            int spalte = 2;

            // Dauerstufen
            foreach (int dauer in dauerstufen)
            {
                // Wiederkehrzeit 
                foreach (EWiederkehrzeit wiederkehrzeit in wiederkehrzeiten)
                {
                    // The factor row gets the description text from Grunddaten, while the row
                    // below it gets the single base value formatted "N2", e.g. "12,35" under a
                    // German culture.
                    tab.Cells[zeile, spalte].Text = m_grunddaten.GetKlassenfaktorValueDescription(wiederkehrzeit, dauer); //der Faktor
                    tab.Cells[zeile + 1, spalte].Text = m_grunddaten.GetGrundwertEinzel(wiederkehrzeit, dauer).ToString("N2", m_culture); // hn [mm]
                    zeile = zeile + 2;
                }
                zeile = 2;
                spalte = spalte + 1;
            }                


            for (int i = 0; i < 6; i++)
            {
                tab.Rows[i].Height = rowHeight;
            }

            document.Body.Children.Add(tab);
        }


        #endregion        
    }
}
