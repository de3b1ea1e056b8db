/*
 * Builds a PDF rainfall report from a RegenSpenden set, with durations in rows and return
 * intervals in columns, and formats every value in German number style. There are two entry
 * points. CreateOldLayoutDocument produces one page that shows heights hN and yields rN side by
 * side. CreateNewLayoutDocument produces two pages, one with a height table and one with a yield
 * table. Every table builder appends its tables and legend to the inherited document body, and
 * CreateGrunddaten adds the base-value block from the stored Grunddaten after each of them. The
 * call order therefore fixes the page order, and Generate and Export must come after all content
 * has been added.
 */
using System.Globalization;
using C1.C1Report;

using KostraSOLNEREX.Data;
using Evdania.Kostra.Io;
using Evdania.Kostra.Common;

namespace Evdania.Kostra.Bericht
{
    /// <summary>
    /// Der Bericht enthält eine Tabelle mit den Dauerstufen in Zeilen und den Wiederkehrintervallen in Spalten.
    /// </summary>
    public class NiederschlagReport : C1ReportBase
    {
        #region Fields

        /// <summary>
        /// Holds the class factors and single base values for 1 a and 100 a that CreateGrunddaten
        /// prints. It is set once in the constructor and read by both layouts.
        /// </summary>
        private readonly Grunddaten m_grunddaten;
        /// <summary>
        /// German culture used for all N1 and N2 value cells, so decimals use a comma and thousands
        /// a dot; for example 1234.56 with N1 becomes "1.234,6".
        /// </summary>
        private System.Globalization.CultureInfo m_ci;

        #endregion

        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="NiederschlagReport"/>-Klasse mit 
        /// den übergebenen Werten
        /// </summary>
        /// <param name="grunddaten">Grunddaten</param>
        /// <param name="ort">Der Raster-Ort</param>
        /// <param name="schluessel">Die Schlüssel-Texte</param>
        /// <param name="strBemerkung">Die Bemerkung</param>
        /// <param name="verfahren">Das Berechnungsverfahren (altes Layout oder neues Layout)</param>
        public NiederschlagReport(Grunddaten grunddaten,
            Location ort,
            GrundSchluessel schluessel,
            string strBemerkung,
            EKOSTRABerechnungsverfahren verfahren)
            : base(schluessel, ort, strBemerkung, verfahren)
        {
            // Grunddaten is stored without a check, so a null value only fails later, when
            // CreateGrunddaten reads it during document creation. The other arguments go to the
            // base constructor unchanged.
            m_grunddaten = grunddaten;
            // The header cells create their own de-DE instance instead of using this one, so
            // labels and values share the same decimal comma.
            m_ci = CultureInfo.CreateSpecificCulture("de-de");
        }

        #endregion


        #region CreateOldLayoutDocument

        /// <summary>
        /// Erzeugt den Report im alten Layout 
        /// </summary>
        /// <param name="strDateiName">Der Name der Datei.</param>
        /// <param name="daten">Regendaten</param>
        public override void CreateOldLayoutDocument(string strDateiName, RegenSpenden daten)
        {
            // The body builders below each append to the shared document body, so this sequence is
            // the order on the page: title and metadata, then the combined table with its legend,
            // then the base-value block.
            CreatePageHeader();

            // The last argument is false here, as on the first Berlin page; only the second Berlin
            // page passes true.
            CreateTitle("Niederschlagshöhen und -spenden", "nach KOSTRA-SOLNEREX 2010R", false);

            CreateMetaData();

            // Puts hN and rN for each interval into one table as adjacent column pairs, unlike the
            // two separate tables of the Berlin layout.
            CreateDataArea(daten);

            CreateGrunddaten();

            CreatePageFooter(true, false);

            // Generate lays out everything appended above, and Export then writes that result as
            // PDF to strDateiName. It has to run last, because the builders only add content.
            document.Generate();

            document.Export(
                strDateiName,
                C1.C1Preview.Export.ExportProviders.PdfExportProvider,
                null,
                false);
        }

        #endregion


        #region CreateNewLayoutDocument (Layout für Berlin)

        /// <summary>
        /// Erzeugt den Report im Berlin Layout 
        /// </summary>
        /// <param name="strDateiName">Der Name der Datei.</param>
        /// <param name="daten">Regendaten</param>
        public void CreateNewLayoutDocument(string strDateiName, RegenSpenden daten)
        {
            // Both pages are built from the same daten. Page one holds the height table and page
            // two the yield table, and each page repeats header, title, metadata, base-value block
            // and footer.
            CreatePageHeader();

            CreateTitle("Niederschlagshöhen nach", "KOSTRA-SOLNEREX 2010R", false);

            CreateMetaData();

            // Heights come first, so the hN table and its legend appear before the base-value
            // block on page one.
            CreateHNTable(daten);

            CreateGrunddaten();

            CreatePageFooter(true, false);

            // Weiter geht der Spaß auf der zweiten Seite
            CreatePageHeader();

            // Only this second title passes true as the last argument, where the first page and
            // the old layout pass false.
            CreateTitle("Niederschlagsspenden nach", "KOSTRA-SOLNEREX 2010R", true);

            CreateMetaData();

            // Yields for the same durations and intervals as the height table, so both pages have
            // identical row and column structure.
            CreateRNTable(daten);

            CreateGrunddaten();

            CreatePageFooter(true, false);

            // Generated once after both pages are assembled, so a single PDF contains both tables.
            document.Generate();

            document.Export(
                strDateiName,
                C1.C1Preview.Export.ExportProviders.PdfExportProvider,
                null,
                false);
        }

        #endregion


        #region CreateRNTable

        /// <summary>
        /// Erstellt ein RenderTable zur Ausgabe der Regenspenden für das Berlin-Layout.
        /// </summary>
        /// <param name="daten">Regenspenden</param>
        private void CreateRNTable(RegenSpenden daten)
        {
            // Grundgerüst der Tabelle für die Regenspenden
            C1.C1Preview.RenderTable rtRendertabelle = new C1.C1Preview.RenderTable();
            // The skeleton matches CreateHNTable exactly. Only the heading text, the value getter
            // and the last legend symbol differ between the two methods.
            rtRendertabelle.Stacking = C1.C1Preview.StackingRulesEnum.BlockTopToBottom;
            rtRendertabelle.Style.GridLines.All = GridLines;
            rtRendertabelle.Style.Font = FontTabelle;
            rtRendertabelle.Width = new C1.C1Preview.Unit(C1.C1Preview.LengthBase.Auto);

            // Rows 0 and 1 (heading and interval labels) and column 0 (duration names) are marked
            // as page headers, so they repeat if the table breaks across pages, and they get the
            // header colour.
            rtRendertabelle.RowGroups[0, 2].PageHeader = true;
            rtRendertabelle.RowGroups[0, 2].Style.BackColor = HeadColor;
            rtRendertabelle.ColGroups[0, 1].PageHeader = true;
            rtRendertabelle.ColGroups[0, 1].Style.BackColor = HeadColor;

            // Column 0 holds the duration names and rows 0 to 1 the headings, so value (i, j)
            // lands in cell (i + 2, j + 1). For example, the second duration at the third interval
            // goes to cell (3, 3).
            int iStartCol = 1;
            int iStartRow = 2;
            // One value column per return interval, so the heading in row 0 spans exactly as many
            // columns as there are intervals. With 6 intervals it covers columns 1 to 6.
            int iCols = daten.Regenwerte.Count;
            //Merge cols für die Übersschrift RN in l/(s·ha)
            rtRendertabelle.Cells[0, 1].SpanCols = iCols;
            rtRendertabelle.Cells[0, 1].CellStyle.BackColor = HeadColor;
            // Alignment set on the table style is the default for every cell; the duration and
            // label cells below set their own alignment anyway.
            rtRendertabelle.Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
            rtRendertabelle.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;

            // Der Text in Zelle 0,1 "Niederschlagsspenden rN [l/(s·ha)] je Wiederkehrintervall T [a]"
            C1.C1Preview.RenderText renderTextSpenden = new C1.C1Preview.RenderText(
                "Niederschlagspenden rN [l/(s·ha)] je Wiederkehrintervall T [a]",
                C1.C1Preview.AlignHorzEnum.Center);
            renderTextSpenden.Style.Padding.Top = strPaddingTop;
            rtRendertabelle.Cells[0, 1].Area.Children.Add(renderTextSpenden);

            // Row heights are set again for all rows in the row loop further down; this line only
            // fixes the heading row early.
            rtRendertabelle.Rows[0].Height = strRowHeight;

            //Merge Rows der ersten beiden Zeilen für die linke Spalte(Druradauer...)
            rtRendertabelle.Cells[0, 0].SpanRows = 2;
            // With SpanRows = 2, cell (0,0) covers both heading rows. The bottom-aligned label
            // therefore sits level with the interval labels in row 1.
            rtRendertabelle.Cells[0, 0].CellStyle.BackColor = HeadColor;
            C1.C1Preview.RenderText renderTextDauer = new C1.C1Preview.RenderText(
                "Dauerstufe",
                C1.C1Preview.AlignHorzEnum.Center);
            renderTextDauer.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Bottom;
            rtRendertabelle.Cells[0, 0].Area.Children.Add(renderTextDauer);

            //Breite der ersten Spalte
            rtRendertabelle.Cols[0].Width = strFirstColWidth;
            renderTextDauer.Style.Padding.Top = strPaddingTop;

            // The outer loop fills one row per duration and the inner loop one value per interval.
            // The row text comes from DauerstufenManager.GetBeschreibung, and the separator loop
            // below matches that text against fixed strings.
            for (int i = 0; i < daten.Dauern.Count; i++)
            {
                double dauer = daten.Dauern[i];
                rtRendertabelle.Cells[i + iStartRow, 0].Text = DauerstufenManager.GetBeschreibung(dauer);
                rtRendertabelle.Cells[i + iStartRow, 0].Style.BackColor = System.Drawing.Color.White;
                rtRendertabelle.Cells[i + iStartRow, 0].Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
                rtRendertabelle.Cells[i + iStartRow, 0].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                for (int j = 0; j < daten.Regenwerte.Count; j++)
                {
                    RegenWertListe regenWerte = daten.Regenwerte[j];
                    // Interval labels in row 1 are written only during the first duration pass, so
                    // each one is added once. If Dauern is empty, no interval labels appear at
                    // all, and only the two heading rows remain.
                    if (i == 0)
                    {
                        int c = j + iStartCol;
                        C1.C1Preview.TableCell tc = rtRendertabelle.Cells[1, c];
                        // The format "0.##" keeps at most two decimals and drops trailing zeros,
                        // so 100 gives "100 a" and 2.5 gives "2,5 a".
                        C1.C1Preview.RenderText rt = new C1.C1Preview.RenderText(
                            regenWerte.Jaehrlichkeit.ToString("0.##", new CultureInfo("de-DE")) + " a",
                            C1.C1Preview.AlignHorzEnum.Center);
                        rt.Style.Padding.Top = strPaddingTop;
                        rt.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Bottom;
                        tc.Area.Children.Add(rt);
                    }
                    // The yield for this duration is looked up in the interval's value list and
                    // shown with one decimal in German format, so 87.26 becomes "87,3".
                    rtRendertabelle.Cells[i + iStartRow, j + iStartCol].Text =
                        regenWerte.GetRnForDauer(dauer).ToString("N1", this.m_ci);
                }
            }
            //Kolumnen einstellen.
            for (int j = 0; j < daten.Regenwerte.Count; j++)
            {
                // Every value column gets the same width. For j = 2, 4 and so on (columns 3, 5 and
                // so on) a heavier left line is drawn, which groups the intervals in pairs.
                rtRendertabelle.Cols[j + iStartCol].Width = strColWidth;
                if (j % 2 == 0 && j != 0) //jede 2te Kolumne neuen Rahmen zeichnen
                {
                    //zeichne eine Border links um die Säule einzuteilen(10-1Jährlichkeit...)
                    rtRendertabelle.Cols[j + iStartCol].Style.GridLines.Left = ExtGridLines;
                }
            }

            //Zeilen einstellen.
            for (int i = 0; i < daten.Dauern.Count + iStartRow; i++)
            {
                // The count includes the two heading rows, so i runs up to the last duration row
                // at Dauern.Count + 1, and every row gets strRowHeight.
                rtRendertabelle.Rows[i].Height = strRowHeight;
                // Separators are found by comparing displayed text. A line only appears if
                // GetBeschreibung returns exactly "5 min", "90 min" or "12 h"; durations not in
                // the list simply get no extra line.
                if (rtRendertabelle.Cells[i, 0].Text == "5 min") //Wenn er an der 5min. Reihe ist..
                {
                    //...zeichne über der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Top = ExtGridLines2;
                }
                // The 90 min row uses ExtGridLines, while the 5 min row above uses ExtGridLines2,
                // so the two separators can differ in style.
                if (rtRendertabelle.Cells[i, 0].Text == "90 min") //Wenn er an der 90min. Reihe ist..
                {
                    //...zeichne über der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Top = ExtGridLines;
                }
                // This separator is drawn below the 12 h row, not above it like the other two.
                if (rtRendertabelle.Cells[i, 0].Text == "12 h") //Wenn er an der 12h. Reihe ist..
                {
                    //...zeichne unter der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Bottom = ExtGridLines;
                }
            }

            //Dynamische Anpassung der Größe so lange wie alle Zellen in eine Seite passen.
            rtRendertabelle.Width = new C1.C1Preview.Unit(100, C1.C1Preview.DimensionEnum.Percentage);
            // The 100 % width replaces the Auto width set at the top. Auto column sizing then lets
            // the library adapt the strColWidth columns to that width, while Fixed row sizing
            // keeps strRowHeight.
            rtRendertabelle.ColumnSizingMode = C1.C1Preview.TableSizingModeEnum.Auto;
            rtRendertabelle.RowSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;


            //Tabelle für Legende
            C1.C1Preview.RenderTable rtLegend = new C1.C1Preview.RenderTable();
            // The legend is a borderless two-column table, with the symbol in column 0 (15 mm) and
            // its explanation in column 1 (140 mm).
            rtLegend.Style.GridLines.All = C1.C1Preview.LineDef.Empty;
            rtLegend.Width = C1.C1Preview.Unit.Auto;
            rtLegend.Style.Font = FontStandard;
            rtLegend.ColumnSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtLegend.RowSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtLegend.Cols[0].Width = "15.0mm";
            rtLegend.Cols[1].Width = "140.0mm";

            // Gives rows 0 to 3 a height of 4 mm. Row 2 is raised to 8 mm afterwards so the long
            // explanation of T fits.
            for (int i = 0; i < 4; i++)
            {
                rtLegend.Rows[i].Height = "4.0mm";
            }

            // The blank first row spaces the legend away from the value table above it.
            rtLegend.Cells[0, 0].Text = "    ";
            C1.C1Preview.TableCell tcLegende = rtLegend.Cells[1, 0];
            tcLegende.Text = "Legende";
            tcLegende.Style.Font = FontStandardFett;
            rtLegend.Cells[2, 0].Text = "T";
            rtLegend.Cells[2, 1].Text = "Wiederkehrintervall, Jährlichkeit in [a]: mittlere Zeitspanne, in der ein Ereignis einen Wert einmal erreicht oder überschreitet";
            rtLegend.Rows[2].Height = "8.0mm";
            rtLegend.Cells[3, 0].Text = "D";
            rtLegend.Cells[3, 1].Text = "Dauerstufe in [min, h]: definierte Niederschlagsdauer einschließlich Unterbrechungen";
            // This last legend row is the only one that differs from the hN variant and names the
            // yield symbol.
            rtLegend.Cells[4, 0].Text = "rN";
            rtLegend.Cells[4, 1].Text = "Niederschlagsspende in [l/(s·ha)]";

            // The table is appended before the legend, so the legend follows directly below the
            // values.
            document.Body.Children.Add(rtRendertabelle);
            document.Body.Children.Add(rtLegend);
        }

        #endregion


        #region CreateHNTable
        /// <summary>
        /// Erstellt ein RenderTable zur Ausgabe der Niederschlagshöhen für das Berlin-Layout.
        /// </summary>
        /// <param name="daten">Niederschlagshöhen</param>
        private void CreateHNTable(RegenSpenden daten)
        {
            // Grundgerüst der Tabelle für die Niederschlagshöhen
            C1.C1Preview.RenderTable rtRendertabelle = new C1.C1Preview.RenderTable();
            // The same skeleton as CreateRNTable: page-header rows 0 to 1 and column 0, with two
            // heading rows above the data.
            rtRendertabelle.Stacking = C1.C1Preview.StackingRulesEnum.BlockTopToBottom;
            rtRendertabelle.Style.GridLines.All = GridLines;
            rtRendertabelle.Style.Font = FontTabelle;
            rtRendertabelle.Width = new C1.C1Preview.Unit(C1.C1Preview.LengthBase.Auto);

            rtRendertabelle.RowGroups[0, 2].PageHeader = true;
            rtRendertabelle.RowGroups[0, 2].Style.BackColor = HeadColor;
            rtRendertabelle.ColGroups[0, 1].PageHeader = true;
            rtRendertabelle.ColGroups[0, 1].Style.BackColor = HeadColor;

            int iStartCol = 1;
            int iStartRow = 2;
            // One value column per interval, so the heading cell spans that many columns, exactly
            // as in the yield table.
            int iCols = daten.Regenwerte.Count;
            //Merge cols für die Übersschrift HN in mm
            rtRendertabelle.Cells[0, 1].SpanCols = iCols;
            rtRendertabelle.Cells[0, 1].CellStyle.BackColor = HeadColor;
            rtRendertabelle.Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
            rtRendertabelle.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;

            // Der Text in Zelle 0,1 "Niederschlagshöhen hN [mm] je Wiederkehrintervall T [a]"
            C1.C1Preview.RenderText renderTextHoehen = new C1.C1Preview.RenderText(
                "Niederschlagshöhen hN [mm] je Wiederkehrintervall T [a]",
                C1.C1Preview.AlignHorzEnum.Center);
            renderTextHoehen.Style.Padding.Top = strPaddingTop;
            rtRendertabelle.Cells[0, 1].Area.Children.Add(renderTextHoehen);

            rtRendertabelle.Rows[0].Height = strRowHeight;

            //Merge Rows der ersten beiden Zeilen für die linke Spalte(Druradauer...)
            rtRendertabelle.Cells[0, 0].SpanRows = 2;
            rtRendertabelle.Cells[0, 0].CellStyle.BackColor = HeadColor;
            C1.C1Preview.RenderText renderTextDauer = new C1.C1Preview.RenderText(
                "Dauerstufe",
                C1.C1Preview.AlignHorzEnum.Center);
            renderTextDauer.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Bottom;
            rtRendertabelle.Cells[0, 0].Area.Children.Add(renderTextDauer);

            //Breite der ersten Spalte
            rtRendertabelle.Cols[0].Width = strFirstColWidth;
            renderTextDauer.Style.Padding.Top = strPaddingTop;

            for (int i = 0; i < daten.Dauern.Count; i++)
            {
                double dauer = daten.Dauern[i];
                // These duration names later drive the separator lines, so both Berlin tables get
                // their lines at the same rows.
                rtRendertabelle.Cells[i + iStartRow, 0].Text = DauerstufenManager.GetBeschreibung(dauer);
                rtRendertabelle.Cells[i + iStartRow, 0].Style.BackColor = System.Drawing.Color.White;
                rtRendertabelle.Cells[i + iStartRow, 0].Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
                rtRendertabelle.Cells[i + iStartRow, 0].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                for (int j = 0; j < daten.Regenwerte.Count; j++)
                {
                    RegenWertListe regenWerte = daten.Regenwerte[j];
                    // As in the yield table, the interval labels are written only on the first
                    // duration pass, so each label is added once.
                    if (i == 0)
                    {
                        int c = j + iStartCol;
                        C1.C1Preview.TableCell tc = rtRendertabelle.Cells[1, c];
                        C1.C1Preview.RenderText rt = new C1.C1Preview.RenderText(
                            regenWerte.Jaehrlichkeit.ToString("0.##", new CultureInfo("de-DE")) + " a",
                            C1.C1Preview.AlignHorzEnum.Center);
                        rt.Style.Padding.Top = strPaddingTop;
                        rt.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Bottom;
                        tc.Area.Children.Add(rt);
                    }
                    // The height in mm for this duration comes from the interval's value list and
                    // is shown with one decimal in de-DE, so 18.04 becomes "18,0".
                    rtRendertabelle.Cells[i + iStartRow, j + iStartCol].Text =
                        regenWerte.GetHnForDauer(dauer).ToString("N1", this.m_ci);
                }
            }
            //Kolumnen einstellen.
            for (int j = 0; j < daten.Regenwerte.Count; j++)
            {
                // The same width and pairing lines as the yield table, so both Berlin pages have
                // matching column layouts.
                rtRendertabelle.Cols[j + iStartCol].Width = strColWidth;
                if (j % 2 == 0 && j != 0) //jede 2te Kolumne neuen Rahmen zeichnen
                {
                    //zeichne eine Border links um die Säule einzuteilen(10-1Jährlichkeit...)
                    rtRendertabelle.Cols[j + iStartCol].Style.GridLines.Left = ExtGridLines;
                }
            }

            //Zeilen einstellen.
            for (int i = 0; i < daten.Dauern.Count + iStartRow; i++)
            {
                rtRendertabelle.Rows[i].Height = strRowHeight;
                // The same text-based separators as in CreateRNTable; changing a duration
                // description there would silently remove the line here too.
                if (rtRendertabelle.Cells[i, 0].Text == "5 min") //Wenn er an der 5min. Reihe ist..
                {
                    //...zeichne über der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Top = ExtGridLines2;
                }
                if (rtRendertabelle.Cells[i, 0].Text == "90 min") //Wenn er an der 90min. Reihe ist..
                {
                    //...zeichne über der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Top = ExtGridLines;
                }
                if (rtRendertabelle.Cells[i, 0].Text == "12 h") //Wenn er an der 12h. Reihe ist..
                {
                    //...zeichne unter der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Bottom = ExtGridLines;
                }
            }

            //Dynamische Anpassung der Größe so lange wie alle Zellen in eine Seite passen.
            rtRendertabelle.Width = new C1.C1Preview.Unit(100, C1.C1Preview.DimensionEnum.Percentage);
            // This sizing matches the yield table: full page width, auto-adjusted columns and
            // fixed row heights.
            rtRendertabelle.ColumnSizingMode = C1.C1Preview.TableSizingModeEnum.Auto;
            rtRendertabelle.RowSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;


            //Tabelle für Legende
            C1.C1Preview.RenderTable rtLegend = new C1.C1Preview.RenderTable();
            rtLegend.Style.GridLines.All = C1.C1Preview.LineDef.Empty;
            rtLegend.Width = C1.C1Preview.Unit.Auto;
            rtLegend.Style.Font = FontStandard;
            rtLegend.ColumnSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtLegend.RowSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtLegend.Cols[0].Width = "15.0mm";
            rtLegend.Cols[1].Width = "140.0mm";

            // The heights cover rows 0 to 3 as in the yield legend; row 2 is raised afterwards for
            // the long text.
            for (int i = 0; i < 4; i++)
            {
                rtLegend.Rows[i].Height = "4.0mm";
            }

            rtLegend.Cells[0, 0].Text = "    ";
            C1.C1Preview.TableCell tcLegende = rtLegend.Cells[1, 0];
            tcLegende.Text = "Legende";
            tcLegende.Style.Font = FontStandardFett;
            rtLegend.Cells[2, 0].Text = "T";
            rtLegend.Cells[2, 1].Text = "Wiederkehrintervall, Jährlichkeit in [a]: mittlere Zeitspanne, in der ein Ereignis einen Wert einmal erreicht oder überschreitet";
            rtLegend.Rows[2].Height = "8.0mm";
            rtLegend.Cells[3, 0].Text = "D";
            rtLegend.Cells[3, 1].Text = "Dauerstufe in [min, h]: definierte Niederschlagsdauer einschließlich Unterbrechungen";
            // The height symbol is the only entry that differs from the yield legend.
            rtLegend.Cells[4, 0].Text = "hN";
            rtLegend.Cells[4, 1].Text = "Niederschlagshöhe in [mm]";

            // The legend follows the table directly, and CreateGrunddaten then appends below both.
            document.Body.Children.Add(rtRendertabelle);
            document.Body.Children.Add(rtLegend);
        }
        #endregion


        #region CreateDataArea
        /// <summary>
        /// Erstellt ein RenderTable zur Ausgabe der Niederschlagsspenden und 
        /// -höhen für das alte Layout
        /// </summary>
        /// <param name="daten">Regenspenden</param>
        private void CreateDataArea(RegenSpenden daten)
        {
            //Grundgerüst der Tabelle für den Tabellenkopf der RN-Tabelle

            C1.C1Preview.RenderTable rtRendertabelle = new C1.C1Preview.RenderTable();
            rtRendertabelle.Stacking = C1.C1Preview.StackingRulesEnum.BlockTopToBottom;
            rtRendertabelle.Style.GridLines.All = GridLines;

            rtRendertabelle.Style.Font = FontTabelle;
            // Rows 0 to 1 and column 0 are marked as repeating page headers and get the header
            // colour; the third heading row, with the hN and rN labels, is styled separately in
            // the loop.
            rtRendertabelle.RowGroups[0, 2].PageHeader = true;
            rtRendertabelle.RowGroups[0, 2].Style.BackColor = HeadColor;
            rtRendertabelle.ColGroups[0, 1].PageHeader = true;
            rtRendertabelle.ColGroups[0, 1].Style.BackColor = HeadColor;

            //
            //   1     2       3      4      5       6      7  <= Spalten
            //+-----+-------+-------+-------+-------+-------+-------+
            //|Dauer| 1a    | 1a    | 5a    | 5a    | 10a   | 10a   |
            //|     |hN [mm]| rN    |hN [mm]| rN    |hN[mm] | rN    |
            //+-----+-------+-------+-------+-------+-------+-------+
            //     0

            int iStartCol = 1;
            // There are three heading rows here (title, interval value, hN/rN sub-labels), so the
            // data starts at row 3 instead of 2.
            int iStartRow = 3;
            // Two columns per interval; for example, 3 intervals give 6 value columns, numbered 1
            // to 6 as in the sketch above.
            int iCols = daten.Regenwerte.Count * 2;
            rtRendertabelle.Cells[0, 1].SpanCols = iCols;
            rtRendertabelle.Cells[0, 1].CellStyle.BackColor = HeadColor;
            rtRendertabelle.Cells[0, 1].Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
            rtRendertabelle.Cells[0, 1].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
            C1.C1Preview.RenderText renderTextWiederkehr = new C1.C1Preview.RenderText(
                "Wiederkehrintervall T [a]",
                C1.C1Preview.AlignHorzEnum.Center);
            renderTextWiederkehr.Style.Padding.Top = strPaddingTop;
            rtRendertabelle.Cells[0, 1].Area.Children.Add(renderTextWiederkehr);

            rtRendertabelle.Rows[0].Height = strRowHeight;

            //Merge Rows der ersten drei Zeilen für die linke Spalte(Druradauer...)
            rtRendertabelle.Cells[0, 0].SpanRows = 3;
            // SpanRows = 3 lets the duration label cover all three heading rows.
            rtRendertabelle.Cells[0, 0].CellStyle.BackColor = HeadColor;
            C1.C1Preview.RenderText renderTextDauer = new C1.C1Preview.RenderText(
                "Dauerstufe",
                C1.C1Preview.AlignHorzEnum.Center);
            renderTextDauer.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Bottom;
            rtRendertabelle.Cells[0, 0].Area.Children.Add(renderTextDauer);

            //Breite der ersten Spalte
            rtRendertabelle.Cols[0].Width = strFirstColWidth;
            renderTextDauer.Style.Padding.Top = strPaddingTop;

            // One row per duration, each filled with an hN and rN pair for every interval.
            for (int i = 0; i < daten.Dauern.Count; i++)
            {
                double dauer = daten.Dauern[i];
                rtRendertabelle.Cells[i + iStartRow, 0].Text = DauerstufenManager.GetBeschreibung(dauer);
                rtRendertabelle.Cells[i + iStartRow, 0].Style.BackColor = System.Drawing.Color.White;
                rtRendertabelle.Cells[i + iStartRow, 0].Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
                rtRendertabelle.Cells[i + iStartRow, 0].Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                for (int j = 0; j < daten.Regenwerte.Count; j++)
                {
                    RegenWertListe regenWerte = daten.Regenwerte[j];
                    if (i == 0)
                    {
                        // Interval j occupies column 2j + 1 for hN and 2j + 2 for rN. For j = 2
                        // that is columns 5 and 6, matching the sketch.
                        int c = j * 2 + iStartCol;
                        C1.C1Preview.TableCell tc = rtRendertabelle.Cells[1, c];
                        // The interval label spans both columns of its pair; unlike the Berlin
                        // tables, it has no " a" suffix.
                        tc.SpanCols = 2;
                        rtRendertabelle.Cells[1, c].SpanCols = 2;
                        C1.C1Preview.RenderText rt = new C1.C1Preview.RenderText(
                            regenWerte.Jaehrlichkeit.ToString("0.##", new CultureInfo("de-DE")),
                            C1.C1Preview.AlignHorzEnum.Center);
                        rt.Style.Padding.Top = strPaddingTop;
                        rt.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Bottom;
                        tc.Area.Children.Add(rt);

                        // The sub-labels in row 2 mark which column of the pair holds the height
                        // and which the yield.
                        C1.C1Preview.TableCell tcHN = rtRendertabelle.Cells[2, j * 2 + iStartCol];
                        tcHN.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
                        tcHN.Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                        tcHN.Text = "hN";

                        C1.C1Preview.TableCell tcRN = rtRendertabelle.Cells[2, j * 2 + 1 + iStartCol];
                        tcRN.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
                        tcRN.Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
                        tcRN.Text = "rN";

                        // Both sub-label cells get the header colour, so row 2 reads as part of
                        // the heading.
                        tcHN.Style.BackColor = tcRN.Style.BackColor = HeadColor;
                    }

                    //Die RN-Werte von HN-Werte unterscheiden durch eine andere Hintergrundfarbe
                    C1.C1Preview.TableCell tchN = rtRendertabelle.Cells[i + iStartRow, j * 2 + iStartCol];
                    // Both values use one decimal in de-DE. The hN cell sits at the even offset of
                    // the pair and the rN cell right after it.
                    tchN.Text = regenWerte.GetHnForDauer(dauer).ToString("N1", this.m_ci);


                    C1.C1Preview.TableCell tcrN = rtRendertabelle.Cells[i + iStartRow, j * 2 + 1 + iStartCol];
                    tcrN.Text = regenWerte.GetRnForDauer(dauer).ToString("N1", this.m_ci);

                    // Values are right-aligned with strPaddingValueCell on the right, so the
                    // decimal commas line up within a column.
                    tcrN.CellStyle.Padding.Right = tchN.CellStyle.Padding.Right = strPaddingValueCell;
                    tchN.Style.TextAlignVert = tcrN.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
                    tchN.Style.TextAlignHorz = tcrN.Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Right;
                    // Only the hN cell is tinted, so each pair reads as a shaded height next to a
                    // plain yield.
                    tchN.Style.BackColor = HeadColor;
                }
            }

            //Kolumnen einstellen.
            for (int j = 0; j < daten.Regenwerte.Count * 2; j++)
            {
                // Here j runs over 2 × intervals. The even j from 2 upward are the hN columns of
                // the second and later intervals, so the heavy line sets each hN/rN pair apart
                // from the previous one.
                rtRendertabelle.Cols[j + iStartCol].Width = strColWidth;
                if (j % 2 == 0 && j != 0) //jede 2te Kolumne neuen Rahmen zeichnen
                {
                    //zeichne eine Border links um die Säule einzuteilen(10-1Jährlichkeit...)
                    rtRendertabelle.Cols[j + iStartCol].Style.GridLines.Left = ExtGridLines;
                }
            }

            //Zeilen einstellen.
            for (int i = 0; i < daten.Dauern.Count + iStartRow; i++)
            {
                // The same text-based separators as in the Berlin tables, but the loop counts
                // three heading rows.
                rtRendertabelle.Rows[i].Height = strRowHeight;
                if (rtRendertabelle.Cells[i, 0].Text == "5 min") //Wenn er an der 5min. Reihe ist..
                {
                    //...zeichne über der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Top = ExtGridLines2;
                }
                if (rtRendertabelle.Cells[i, 0].Text == "90 min") //Wenn er an der 90min. Reihe ist..
                {
                    //...zeichne über der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Top = ExtGridLines;
                }
                if (rtRendertabelle.Cells[i, 0].Text == "12 h") //Wenn er an der 12h. Reihe ist..
                {
                    //...zeichne unter der Reihe eine Trennlinie
                    rtRendertabelle.Rows[i].Style.GridLines.Bottom = ExtGridLines;
                }
            }

            // Auto width with Fixed column sizing keeps every column at strColWidth, so the table
            // is as wide as its columns rather than the page.
            rtRendertabelle.Width = C1.C1Preview.Unit.Auto;
            rtRendertabelle.ColumnSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtRendertabelle.RowSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;

            //Tabelle für Legende
            C1.C1Preview.RenderTable rtLegend = new C1.C1Preview.RenderTable();
            rtLegend.Style.GridLines.All = C1.C1Preview.LineDef.Empty;
            rtLegend.Width = C1.C1Preview.Unit.Auto;
            rtLegend.Style.Font = FontStandard;
            rtLegend.ColumnSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtLegend.RowSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtLegend.Cols[0].Width = "15.0mm";
            rtLegend.Cols[1].Width = "140.0mm";

            // Heights for rows 0 to 4. This legend has six rows because it lists both hN and rN,
            // and row 5 has no height set here.
            for (int i = 0; i < 5; i++)
            {
                rtLegend.Rows[i].Height = "4.0mm";
            }

            rtLegend.Cells[0, 0].Text = "    ";
            C1.C1Preview.TableCell tcLegende = rtLegend.Cells[1, 0];
            tcLegende.Text = "Legende";
            tcLegende.Style.Font = FontStandardFett;
            rtLegend.Cells[2, 0].Text = "T";
            rtLegend.Cells[2, 1].Text = "Wiederkehrintervall, Jährlichkeit in [a]: mittlere Zeitspanne, in der ein Ereignis einen Wert einmal erreicht oder überschreitet";
            rtLegend.Rows[2].Height = "8.0mm";
            rtLegend.Cells[3, 0].Text = "D";
            rtLegend.Cells[3, 1].Text = "Dauerstufe in [min, h]: definierte Niederschlagsdauer einschließlich Unterbrechungen";
            rtLegend.Cells[4, 0].Text = "hN";
            rtLegend.Cells[4, 1].Text = "Niederschlagshöhe in [mm]";
            // Only this legend lists both symbols, because the combined table shows heights and
            // yields together.
            rtLegend.Cells[5, 0].Text = "rN";
            rtLegend.Cells[5, 1].Text = "Niederschlagsspende in [l/(s·ha)]";

            document.Body.Children.Add(rtRendertabelle);
            document.Body.Children.Add(rtLegend);
        }

        #endregion


        #region CreateGrunddaten
        /// <summary>
        /// Erstellt ein RenderTable zur Ausgabe der Grunddaten für das Wiederkehrintervall 
        /// von 1 a und von 100 a 
        /// </summary>
        private void CreateGrunddaten()
        {
            C1.C1Preview.RenderArea ra = new C1.C1Preview.RenderArea();
            ra.Style.Spacing.Bottom = "5mm";
            ra.Stacking = C1.C1Preview.StackingRulesEnum.BlockLeftToRight;

            // The heading sentence spans the parent width and is appended right away, so it stands
            // above the base-value table.
            C1.C1Preview.RenderText rt = new C1.C1Preview.RenderText();
            rt.Style.Font = FontUeberschrift3;
            rt.Style.Spacing.Top = "0.5cm";
            rt.Style.Spacing.Bottom = "0.2cm";
            rt.Width = "parent";
            rt.Text = "Für die Berechnung wurden folgende Grundwerte verwendet:";
            document.Body.Children.Add(rt);

            // A fixed 14 cm table: column 0 holds the interval, column 1 the kind of value, and
            // columns 2 to 5 one duration each.
            C1.C1Preview.RenderTable rtBerichtVergl = new C1.C1Preview.RenderTable();
            rtBerichtVergl.Width = "14.0cm";
            rtBerichtVergl.Style.Font = FontTabelle;
            rtBerichtVergl.Style.TextAlignHorz = C1.C1Preview.AlignHorzEnum.Center;
            rtBerichtVergl.Style.TextAlignVert = C1.C1Preview.AlignVertEnum.Center;
            rtBerichtVergl.Style.GridLines.All = GridLines;


            // The two heading rows and the interval column repeat on a page break, as in the data
            // tables.
            rtBerichtVergl.RowGroups[0, 2].PageHeader = true;
            rtBerichtVergl.RowGroups[0, 2].Style.BackColor = HeadColor;
            rtBerichtVergl.ColGroups[0, 1].PageHeader = true;
            rtBerichtVergl.ColGroups[0, 1].Style.BackColor = HeadColor;

            //                 c0            c1         c2     c3     c4     c5
            rtBerichtVergl.Cells[0, 2].Text = "Niederschlagshöhen hN [mm] je Dauerstufe";
            // The title spans the four duration columns, 2 to 5.
            rtBerichtVergl.Cells[0, 2].SpanCols = 4;
            rtBerichtVergl.Cells[0, 2].CellStyle.BackColor = HeadColor;

            rtBerichtVergl.Cells[0, 0].Text = "Wiederkehrintervall";
            rtBerichtVergl.Cells[0, 0].SpanRows = 2;
            rtBerichtVergl.Cells[0, 0].CellStyle.BackColor = HeadColor;

            rtBerichtVergl.Cells[0, 1].Text = "Klassenwerte";
            rtBerichtVergl.Cells[0, 1].SpanRows = 2;
            rtBerichtVergl.Cells[0, 1].CellStyle.BackColor = HeadColor;

            rtBerichtVergl.Cells[1, 2].Text = "15 min";
            rtBerichtVergl.Cells[1, 3].Text = "60 min";
            rtBerichtVergl.Cells[1, 4].Text = "24 h";
            rtBerichtVergl.Cells[1, 5].Text = "72 h";

            // 1a 100j
            rtBerichtVergl.Cells[2, 0].SpanRows = 2;
            // Each interval takes two rows, a factor row (2 or 4) and an mm row (3 or 5); the
            // interval cell spans both.
            rtBerichtVergl.Cells[4, 0].SpanRows = 2;
            rtBerichtVergl.Cells[2, 0].Text = "1 a";
            rtBerichtVergl.Cells[4, 0].Text = "100 a";
            // Column 1 labels each pair of rows: the factor row holds a text description and the
            // mm row the base value.
            rtBerichtVergl.Cells[2, 1].Text = rtBerichtVergl.Cells[4, 1].Text = "Faktor [-]";
            rtBerichtVergl.Cells[3, 1].Text = rtBerichtVergl.Cells[5, 1].Text = "[mm]";

            // The order must match the row labels: Jaehrlich fills rows 2 to 3 ("1 a") and
            // AlleHundertJahre rows 4 to 5 ("100 a").
            EWiederkehrzeit[] wiederkehrzeiten = {EWiederkehrzeit.Jaehrlich, EWiederkehrzeit.AlleHundertJahre};
            // Durations in minutes in the column order of the labels: 1440 = 24 × 60 gives "24 h"
            // and 4320 = 72 × 60 gives "72 h".
            int[] dauerstufen = {15, 60, 1440, 4320};

            // Filled column by column. For each duration column, zeile steps 2 → 4 for the two
            // intervals; for example, 60 min fills cells (2,3) through (5,3).
            int zeile = 2, spalte = 2;
            foreach (var dauer in dauerstufen)
            {
                foreach (var wiederkehrzeit in wiederkehrzeiten)
                {
                    // Row zeile gets the class-factor text from Grunddaten and row zeile + 1 the
                    // single base value with two decimals, so 12.5 becomes "12,50".
                    rtBerichtVergl.Cells[zeile, spalte].Text = this.m_grunddaten.GetKlassenfaktorValueDescription(wiederkehrzeit, dauer);
                    rtBerichtVergl.Cells[zeile + 1, spalte].Text = this.m_grunddaten.GetGrundwertEinzel(wiederkehrzeit, dauer).ToString("N2", m_ci);
                    zeile += 2;
                }
                // Resetting zeile before moving to the next column makes every duration column
                // start again at the 1 a rows.
                zeile = 2;
                spalte += 1;
            }
            // Six rows: two heading rows plus two for each of the two intervals.
            for (int y = 0; y < 6; y++)
            {
                rtBerichtVergl.Rows[y].Height = "4.0mm";
            }

            //Hinweis zu den Toleranzbeträgen
            C1.C1Preview.RenderText rtBerichtAbw = new C1.C1Preview.RenderText();
            // The tolerance note is split into a lead-in text, a three-row table and a closing
            // text. They are appended in that order so they read as one sentence.
            rtBerichtAbw.Style.Font = FontStandard;
            rtBerichtAbw.Style.Spacing.Top = "0.3cm";
            rtBerichtAbw.Style.Spacing.Bottom = "0.2cm";
            rtBerichtAbw.Width = "14.0cm";
            rtBerichtAbw.Text = "Wenn die angegebenen Werte für Planungszwecke herangezogen werden, sollte für rN(D;T) bzw. hN(D;T) in Abhängigkeit vom Wiederkehrintervall";

            C1.C1Preview.RenderTable rtAbw = new C1.C1Preview.RenderTable();
            rtAbw.Style.GridLines.All = C1.C1Preview.LineDef.Empty;
            rtAbw.Style.Font = FontStandard;
            rtAbw.Width = C1.C1Preview.Unit.Auto;
            rtAbw.ColumnSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            rtAbw.RowSizingMode = C1.C1Preview.TableSizingModeEnum.Fixed;
            // Column 0 holds the interval ranges and column 1 the tolerance; the table keeps these
            // fixed widths regardless of content.
            rtAbw.Cols[0].Width = "40.0mm";
            rtAbw.Cols[1].Width = "70.0mm";

            // Each row pairs a return-interval range with its tolerance. The ranges meet at 5 a
            // and 50 a without overlapping, and the tolerance grows from ±10 % to ±20 %.
            rtAbw.Cells[0, 0].Text = "·\tbei 1 a ≤ T ≤ 5 a";
            rtAbw.Cells[1, 0].Text = "·\tbei 5 a < T ≤ 50 a ";
            rtAbw.Cells[2, 0].Text = "·\tbei 50 a < T ≤ 100 a ";

            rtAbw.Cells[0, 1].Text = "ein Toleranzbetrag von ±10 %,";
            rtAbw.Cells[1, 1].Text = "ein Toleranzbetrag von ±15 %,";
            rtAbw.Cells[2, 1].Text = "ein Toleranzbetrag von ±20 %";

            // Only three rows exist, so heights are set for rows 0 to 2.
            for (int y = 0; y < 3; y++)
            {
                rtAbw.Rows[y].Height = "3.0mm";
            }

            C1.C1Preview.RenderText rtBerichtAbw1 = new C1.C1Preview.RenderText();
            rtBerichtAbw1.Style.Font = FontStandard;
            rtBerichtAbw1.Style.Spacing.Top = "0.2cm";
            rtBerichtAbw1.Width = C1.C1Preview.Unit.Auto;
            rtBerichtAbw1.Text = "Berücksichtigung finden. ";

            // Appended after the heading added earlier, giving the order heading, base-value
            // table, lead-in, tolerance rows, closing words.
            document.Body.Children.Add(rtBerichtVergl);
            document.Body.Children.Add(rtBerichtAbw);
            document.Body.Children.Add(rtAbw);
            document.Body.Children.Add(rtBerichtAbw1);
        }

        #endregion
    }
}
