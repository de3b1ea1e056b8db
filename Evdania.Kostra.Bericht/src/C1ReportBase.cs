/*
 * Sets up a C1PrintDocument for an A4 portrait report and provides the parts that subclasses
 * assemble into it: a page header with title text and logo, centred title lines, a metadata table
 * and a page footer. The constructor fixes the page layout, base font and a German culture. It
 * also stores the key, location, remark and calculation method that CreateMetaData later prints.
 * Header and footer are assigned to the page layout, while titles and the metadata table are
 * appended to the body in call order.
 */
using System;


using System.Drawing;
using C1.C1Preview;
using KostraSOLNEREX.Data;
using System.Drawing.Printing;


namespace Evdania.Kostra.Bericht
{
	public abstract class C1ReportBase
	{
      /// <summary>
      /// Values captured by the constructor; CreateMetaData prints the key's column and row, the
      /// location name, the remark and the method description from them.
      /// </summary>
      protected string m_strBemerkung;
      protected GrundSchluessel m_schluessel;
      protected System.Globalization.CultureInfo m_culture;
      protected C1PrintDocument document;
      protected Location m_location;
      protected EKOSTRABerechnungsverfahren m_verfahren;

      /// <summary>
      /// Implemented by each concrete report; nothing in this class calls it.
      /// </summary>
      public abstract void CreateOldLayoutDocument(string strDateiName, RegenSpenden daten);

      /// <summary>
      /// These instance initialisers read the static FontString. Static fields are initialised
      /// before any instance exists, so it already holds "Arial" even though it is declared at the
      /// end of the class.
      /// </summary>
      protected System.Drawing.Font FontUeberschrift1 = new System.Drawing.Font(FontString, 14f);
      protected System.Drawing.Font FontUeberschrift2 = new System.Drawing.Font(FontString, 10.5f);
      protected System.Drawing.Font FontUeberschrift2Bold = new System.Drawing.Font(FontString, 12f, FontStyle.Bold);
      protected System.Drawing.Font FontUeberschrift3 = new System.Drawing.Font(FontString, 10.0f);
      protected System.Drawing.Font FontStandard = new System.Drawing.Font(FontString, 8.0f);
      protected System.Drawing.Font FontTabelle = new System.Drawing.Font(FontString, 7.0f);
      protected System.Drawing.Font FontFuss = new System.Drawing.Font(FontString, 7.0f, FontStyle.Bold);
      protected System.Drawing.Font FontStandardFett = new System.Drawing.Font(FontString, 8.0f, FontStyle.Bold);
      protected Color HeadColor = System.Drawing.Color.White;
      protected Color GridLineColor = System.Drawing.Color.Gray;
      /// <summary>
      /// Both grid line definitions use a 0.5pt grey; ExtGridLines2 is the heavier 0.9pt variant of
      /// the same colour.
      /// </summary>
      protected LineDef GridLines = new LineDef("0.5pt", System.Drawing.Color.FromArgb(158, 158, 158));
      protected LineDef ExtGridLines = new LineDef("0.5pt", System.Drawing.Color.FromArgb(158, 158, 158));
      protected LineDef ExtGridLines2 = new LineDef("0.9pt", System.Drawing.Color.FromArgb(158, 158, 158));
      protected String strColWidth = "9.0mm";
      protected String strRowHeight = "4.0mm";
      protected String strRowHeightJaehr = "8.0mm";
      protected String strFirstColWidth = "14.0mm";
      protected String strPaddingTop = "0.6mm";
      protected String strPaddingValueCell = "0.65mm";
      protected String textSpaceTop = "0.05cm";

      protected C1ReportBase(GrundSchluessel schluessel, Location location, string strBemerkung, EKOSTRABerechnungsverfahren verfahren)
      {
          // The body is cleared so that it holds only what subclasses add afterwards.
          document = new C1PrintDocument();
          document.Body.Children.Clear();
          document.PageLayout.PageSettings.Landscape = false;
          document.PageLayout.PageSettings.PaperKind = PaperKind.A4;
          document.PageLayout.PageSettings.BottomMargin = "1.0cm";
          document.PageLayout.PageSettings.TopMargin = "1.5cm";
          document.PageLayout.PageSettings.RightMargin = "1.5cm";
          document.PageLayout.PageSettings.LeftMargin = "2.5cm";
          document.Style.Font = new Font(FontString, 7.0f);
          // EmfOnly limits metafiles produced for pages to plain EMF records.
          document.EmfType = System.Drawing.Imaging.EmfType.EmfOnly;
          // German number and date formatting is fixed for the report, whatever the machine's
          // culture.
          m_culture = System.Globalization.CultureInfo.CreateSpecificCulture("de-de");
          m_strBemerkung = strBemerkung;
          m_schluessel = schluessel;
          m_location = location;
          m_verfahren = verfahren;
      }
      /// <summary>
      /// The header is a left-to-right row: a 13cm text column (spacer, title, rule, subtitle,
      /// spacer) followed by the logo image. It is assigned to PageLayout.PageHeader, so it belongs
      /// to the page layout rather than appearing once in the body.
      /// </summary>
      protected void CreatePageHeader()
      {
          string paddingtop = "0.05cm";

          RenderArea header = new RenderArea();
          header.Style.Spacing.Bottom = "5mm";
          header.Stacking = StackingRulesEnum.BlockLeftToRight;
       

          RenderArea elementarea = new RenderArea();
          elementarea.Stacking = StackingRulesEnum.BlockTopToBottom;
          elementarea.Style.Spacing.Bottom = "5mm";
          elementarea.Width = "13.0cm";

          RenderEmpty empty1 = new RenderEmpty();
          empty1.Width = "0.5cm";
          empty1.Height = "1.0cm";
          elementarea.Children.Add(empty1);

          RenderText title = new RenderText();
          title.Style.Font = FontUeberschrift1;
          title.Style.Spacing.Top = paddingtop;
          title.Width = "parent";
          title.Text = "KOSTRA-SOLNEREX 2010R ";
          elementarea.Children.Add(title);

          RenderLine line = new RenderLine();
          line.Style.ShapeLine = new LineDef("0.1mm", System.Drawing.Color.Gray);
  
          line.Width = "15.5cm";
          line.Line.Y1 = "0.2mm";
          line.Line.Y2 = "0.2mm";
          line.Style.Spacing.Top = paddingtop;
          elementarea.Children.Add(line);

          // elementarea is added to the header before its last children. The header holds the same
          // object, so the subtitle and spacer added later still appear.
          header.Children.Add(elementarea);

          RenderText subtitle = new RenderText();
          subtitle.Style.Font = FontUeberschrift2;
          subtitle.Style.Spacing.Top = paddingtop;
          subtitle.Width = "parent";

          subtitle.Text = "Nach den Vorgaben des Deutschen Wetterdienstes - Hydrometeorologie -";
          elementarea.Children.Add(subtitle);

          RenderEmpty empty2 = new RenderEmpty();
          empty2.Width = "0.1cm";
          empty2.Height = "0.4cm";
          elementarea.Children.Add(empty2);

          RenderImage image = new RenderImage();
          image.Width = "5cm";
          image.Height = "2.8cm";
          image.Style.ImageAlign.AlignHorz = ImageAlignHorzEnum.Center;
          image.Image = Properties.Resources.solnerexLogo;
         

          header.Children.Add(image);

          document.PageLayout.PageHeader = header;
      }

      // Add a title to report
      protected void CreateTitle(string strTitel1, string strTitel2, Boolean secondPage = false)
      {
         RenderArea title = new RenderArea();
          title.Stacking = StackingRulesEnum.BlockTopToBottom;
          title.Style.Spacing.Bottom = "5mm";
          title.Width = "parent"; 

          if (secondPage)
              title.BreakBefore = BreakEnum.Page;

         RenderText renderText = new RenderText();
         renderText.Style.Font = FontUeberschrift1;
         renderText.Style.TextAlignHorz = AlignHorzEnum.Center;
         renderText.Style.Spacing.Top = textSpaceTop;
         renderText.Width = "parent";
         renderText.Text = strTitel1;
         title.Children.Add(renderText);

          // Only null skips the second line; an empty string still adds an empty line with its top
          // spacing.
          if (strTitel2 != null)
          {
              RenderText renderText2 = new RenderText();
              renderText2.Style.Font = FontUeberschrift1;
              renderText2.Style.TextAlignHorz = AlignHorzEnum.Center;
              renderText2.Style.Spacing.Top = textSpaceTop;
              renderText2.Width = "parent";
              renderText2.Text = strTitel2;
              title.Children.Add(renderText2);
          }

          document.Body.Children.Add(title);      
      }

      // Add Meta-Information to report (Messstelle, Zeitspanne, Bemerkung, Berechnungsmethode)
      protected virtual void CreateMetaData()
      {
          // Builds a borderless three-column table of label, colon separator and value, with fixed
          // sizing so the widths set below are used as given.
          RenderTable metatable = new RenderTable();
          metatable.Style.Font = FontUeberschrift3;
          metatable.Style.GridLines.All = LineDef.Empty;
          metatable.Width = Unit.Auto;
          metatable.ColumnSizingMode = TableSizingModeEnum.Fixed;
          metatable.RowSizingMode = TableSizingModeEnum.Fixed;

          // Set width of colums and rows
          metatable.Cols[0].Width = "35.5mm";                                   // first column
          metatable.Cols[1].Width = "2.0mm";                                    // second column
          // The value column takes the remaining width. The page width is treated as millimetres,
          // the margins are in centimetres and so multiplied by 10, and the two fixed columns are
          // subtracted. With a page width of 210 and margins of 2.5cm and 1.5cm this gives 210 −
          // 40 − 37.5 = 132.5mm. InvariantCulture keeps the decimal point the unit string needs.
          metatable.Cols[2].Width = (document.PageLayout.PageSettings.Width.Value - 10 * (document.PageLayout.PageSettings.LeftMargin.Value + document.PageLayout.PageSettings.RightMargin.Value) - 35.5 - 2).ToString(System.Globalization.CultureInfo.InvariantCulture) + "mm";         // third column (margins in cm)
          
          // Heights are set for the five content rows 0 to 4.
          for (int i = 0; i < 5; i++)
          {
              metatable.Rows[i].Height = "4.0mm";                               // rows
          }


          // fill table with content
          metatable.Cells[0, 0].Text = "Rasterfeld";
          metatable.Cells[0, 1].Text = ":";

          string spalteZeile = string.Format("Spalte {0}, Zeile {1}", m_schluessel.Spalte, m_schluessel.Zeile);
          metatable.Cells[0, 2].Text = spalteZeile;

          metatable.Cells[1, 0].Text = "Ortsname";
          metatable.Cells[1, 1].Text = ":";
          // A null location leaves the place name empty instead of throwing.
          metatable.Cells[1, 2].Text = m_location != null ? m_location.BerichtsName : String.Empty;

          metatable.Cells[2, 0].Text = "Bemerkung";
          metatable.Cells[2, 1].Text = ":";
          metatable.Cells[2, 2].Text = m_strBemerkung;

          metatable.Cells[3, 0].Text = "Zeitspanne";
          metatable.Cells[3, 1].Text = ":";
          metatable.Cells[3, 2].Text = EnumConversion.GetZeitspanneBeschreibung(m_schluessel.Jahresabschnitt);

          metatable.Cells[4, 0].Text = "Berechnungsmethode";
          metatable.Cells[4, 1].Text = ":";
          metatable.Cells[4, 2].Text = EnumConversion.GetVerfahrenBeschreibung(m_verfahren);

          // Adds a sixth row holding only spaces, leaving blank space below the block.
          metatable.Cells[5, 0].Text = "      ";
          document.Body.Children.Add(metatable);            
      }

      // Create footer of document (report)
       protected  void CreatePageFooter( Boolean mitSeitenanzahl, Boolean first = false) 
       {
          // Builds one left-to-right line, a small logo followed by the footer text, and installs
          // it as the page footer of the layout.
          RenderArea foot = new RenderArea();
          foot.Name = "fuss";
          foot.Style.Spacing.Top = "0.2cm";
          foot.Stacking = StackingRulesEnum.BlockLeftToRight;

          RenderImage renderImage = new RenderImage();
          renderImage.Width = "1.1cm";
          renderImage.Height = "0.6cm";
          renderImage.Stacking = StackingRulesEnum.BlockLeftToRight;
          renderImage.Style.Spacing.Left = "0.0cm";
          renderImage.Style.Spacing.Right = "0.2cm";
          renderImage.Image = Properties.Resources.logo_schwarz_klein;
          foot.Children.Add(renderImage);


          RenderText tx = new RenderText();
          tx.Style.Font = FontFuss;
          tx.Style.TextColor = System.Drawing.Color.FromArgb(64,64,64);
          tx.Style.Spacing.Top = "0.2cm";
          tx.Width = "parent";
          



       
             // Placeholder 0 is filled with an empty string, and 1 to 3 take the executing
             // assembly's major, minor and build numbers, so version 3.2.7 prints as "3.2.7".
             tx.Text = String.Format("KOSTRA-SOLNEREX 2010R {0} {1}.{2}.{3}" +  
                            " · Copyright  © evdania GmbH 2020 · Musterstraße 1 · D-00000 Musterstadt · www.evdania.example",
              string.Empty,
              System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major,
              System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor,
              System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build);
       

        

          foot.Children.Add(tx);
   

          document.PageLayout.PageFooter = foot;

       }

      /// <summary>
      /// Shared typeface for every font in this class and for the document's base style.
      /// </summary>
      protected static string FontString = "Arial";
}
}
