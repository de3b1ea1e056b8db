using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection; 
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Evdania.Kostra.Common;

using C1.WPF.Pdf;

namespace Evdania.Kostra.Bericht
{    
    /// <summary>
    /// Basisklasse für alle Berichtsausdrucke                
    /// </summary>
    public class PDFBericht : BasisBericht
    {

        /// <summary>
        /// Beschreibung für Bestandteile des PDFBerichtes (Fontname, -size und -style, Farbe, Zeilenabstand etc.)
        /// </summary>
        public struct PartDescription
        {
            private C1.WPF.Pdf.Font font;

            /// <summary>
            /// Erzeugt eine PartDescription.
            /// </summary>
            /// <param name="font"></param>
            /// <param name="size"></param>
            /// <param name="color"></param>
            /// <param name="margin"></param>
            public PartDescription(C1.WPF.Pdf.Font font, Size size, Color color, double margin)
            {
                this.font = font;
                this.Size = size;
                this.Color = color;
                this.Margin = margin;
            }

            /// <summary>
            /// Gibt bei einer Zeichenkette einer gewissen Länge die Breite zurück.
            /// </summary>
            /// <param name="length"></param>
            /// <returns></returns>
            public double GetWidth(int length)
            {
                return this.Size.Width / name.Length * length;
            }

            /// <summary>
            /// Gibt die verwendete Schriftart zurück.
            /// </summary>
            public Font Font
            {
                get
                {
                    return font;
                }
            }

            /// <summary>
            /// Gibt die Größe bezogen auf den Namen zurück.
            /// </summary>
            public Size Size { get; }

            /// <summary>
            /// Gibt die verwendete Farbe zurück.
            /// </summary>
            public Color Color { get; }

            /// <summary>
            /// Gibt einen Abstand zurück.
            /// </summary>
            public double Margin { get; }

            private const string name = "Kostra";

            /// <summary>
            /// Gibt den Namen für die Dummy-Bezeichnung zurück.
            /// </summary>
            public static string Name
            {
                get
                {
                    return PDFBericht.PartDescription.name;
                }
            }
        }

        /// <summary>
        /// Bestandteile des Berichtes
        /// </summary>
        public enum Part
        {
            Section,

            Subsection,

            Content,

            Comment,

            Table,

            Footer, 

            Header, 

            HeaderSecond,
        }

        /// <summary>
        /// Bereiche einer Seite
        /// </summary>
        private enum Area
        {
            Header,

            Content,

            Footer,
        }

        /// <summary>
        /// Beschreibungen für Bestandteile des Ausdrucks. Die Rückgabe zu 'Part' muss über einen Indexer erzeugt werden.
        /// </summary>
        public class PartDescriptions
        {
            private Dictionary<Part, PartDescription> dictPart;

            /// <summary>
            /// Erzeugt ein PartDescriptions.
            /// </summary>
            public PartDescriptions()
            {
                dictPart = new Dictionary<Part, PartDescription>();
            }

            /// <summary>
            /// Erzeugt eine entsprechende Beschreibung für einen Bestandteil.
            /// </summary>
            /// <param name="pdfDocument"></param>
            /// <param name="part"></param>
            /// <param name="fontName"></param>
            /// <param name="fontSize"></param>
            /// <param name="bold"></param>
            /// <param name="color"></param>
            public void AddPartDescription(C1.WPF.Pdf.C1PdfDocument pdfDocument, Part part, string fontName, 
                int fontSize, bool bold, System.Windows.Media.Color color)
            {
                AddPartDescription(pdfDocument, part, fontName, fontSize, bold, color, 0.0);
            }

            /// <summary>
            /// Erzeugt eine entsprechende Beschreibung für einen Bestandteil.
            /// </summary>
            /// <param name="pdfDocument"></param>
            /// <param name="part"></param>
            /// <param name="fontName"></param>
            /// <param name="fontSize"></param>
            /// <param name="bold"></param>
            /// <param name="marginOffset"></param>
            public void AddPartDescription(C1PdfDocument pdfDocument, Part part, string fontName, 
                int fontSize, bool bold, double marginOffset)
            {
                AddPartDescription(pdfDocument, part, fontName, fontSize, bold, System.Windows.Media.Colors.Black, marginOffset);
            }

            /// <summary>
            /// Erzeugt eine entsprechende Beschreibung für einen Bestandteil.
            /// </summary>
            /// <param name="pdfDocument"></param>
            /// <param name="part"></param>
            /// <param name="fontName"></param>
            /// <param name="fontSize"></param>
            /// <param name="bold"></param>
            public void AddPartDescription(C1PdfDocument pdfDocument, Part part, string fontName, int fontSize, bool bold)
            {
                AddPartDescription(pdfDocument, part, fontName, fontSize, bold, System.Windows.Media.Colors.Black, 0.0);
            }

            /// <summary>
            /// Erzeugt eine entsprechende Beschreibung für einen Bestandteil.
            /// </summary>
            /// <param name="pdfDocument"></param>
            /// <param name="part"></param>
            /// <param name="fontName"></param>
            /// <param name="fontSize"></param>
            /// <param name="bold"></param>
            /// <param name="color"></param>
            /// <param name="marginOffset"></param>
            public void AddPartDescription(C1PdfDocument pdfDocument, Part part, string fontName, int fontSize, bool bold, 
                System.Windows.Media.Color color, double marginOffset)
            {
                C1.WPF.Pdf.Font font = new C1.WPF.Pdf.Font(fontName, fontSize, bold ? PdfFontStyle.Bold : PdfFontStyle.Regular);

                Size dummyStringSize = pdfDocument.MeasureString(PDFBericht.PartDescription.Name, font);
                double margin = dummyStringSize.Height + marginOffset;

                this.dictPart[part] = new PartDescription(font, dummyStringSize, color, margin);
            }

            /// <summary>
            /// Wird der Indexer aufgerufen, wird 'Part'-String benötigt.
            /// </summary>
            public PartDescription this[Part part]
            {
                get
                {
                    PartDescription pd;
                    if (this.dictPart.TryGetValue(part, out pd))
                        return pd;

                    return default(PartDescription);
                }
            }
        }
                
        double leftMargin;
        double topMargin;
        double rightMargin;
        double bottomMargin;
        double tableMargin;

        double gridWidth;
        System.Windows.Media.Color gridColor;
        System.Windows.Media.Color headerColor;

        System.Windows.Rect rectRow;
        System.Windows.Rect rectHeader;

        int tableFontSize;

        /// <summary>
        /// Hauptdokument
        /// </summary>
        public C1.WPF.Pdf.C1PdfDocument pdfDocument;

        PDFBericht.PartDescriptions partDescriptions = new PartDescriptions();
        System.Windows.Rect rect;
        System.Windows.Rect rectPage;
        string title;
        readonly string file;

        /// <summary>
        /// Erzeugt eine Instanz vom PDFBericht. Benötigt wird der Pfad, an dem die Datei abgelegt wird sowie die Datei selbst.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="file"></param>
        public PDFBericht(string path, string file) : base(CultureInfo.GetCultureInfo("de-DE"))
        {
            this.Path = path;
            this.file = file;

            pdfDocument = new C1.WPF.Pdf.C1PdfDocument
            (C1.WPF.Pdf.PaperKind.A4);

            SetMargins(0, 0, 0, 0);
            SetTableSettings(0.4, 15, Color.FromRgb(191, 191, 191), Color.FromRgb(217, 217, 217));
        }

        /// <summary>
        /// Soll der PDFBericht als Datei geschrieben werden, muss der Pfad bekannt sein.
        /// </summary>
        protected string Path { get; }

        /// <summary>
        /// Setzt die Ränder des PDFBerichtes. Die Angaben sind in mm.
        /// </summary>
        /// <param name="leftMargin"></param>
        /// <param name="topMargin"></param>
        /// <param name="rightMargin"></param>
        /// <param name="bottomMargin"></param>
        public void SetMargins(double leftMargin, double topMargin, double rightMargin, double bottomMargin)
        {
            this.leftMargin = leftMargin * 2.83;
            this.topMargin = topMargin * 2.83;
            this.rightMargin = rightMargin * 2.83;
            this.bottomMargin = bottomMargin * 2.83;
        }

        /// <summary>
        /// Die Fontsize muss für die Dimensionierung zum Start gesetzt werden. 
        /// Es werden beim Ausdruck der Daten keine Breiten von Spalten etc. nachberechnet -  der Ausdruck scheitert letztendlich.
        /// </summary>
        /// <param name="fontsize"></param>
        public void SetFontsize(Int32 fontsize)
        {
            tableFontSize = fontsize;
        }

        /// <summary>
        /// Setzen der Tabelleneinstellungen.
        /// </summary>
        /// <param name="gridWidth"></param>
        /// <param name="tableMargin"></param>
        /// <param name="gridColor"></param>
        /// <param name="headerColor"></param>
        public void SetTableSettings(double gridWidth, double tableMargin, System.Windows.Media.Color gridColor, 
            System.Windows.Media.Color headerColor)
        {
            this.gridWidth = gridWidth;
            this.tableMargin = tableMargin;
            this.gridColor = gridColor;
            this.headerColor = headerColor;
        }

        /// <summary>
        /// Initialisierung
        /// </summary>
        /// <returns>True, falls alles Ok</returns>
        public override bool Open()
        {
            Init();

            rect = rectPage;
            return true;
        }

        /// <summary>
        /// Schließt den PDFBericht und schreibt die Datei am entsprechendem Ort.
        /// </summary>
        public override void Close()
        {
            string fn = FullName;

            try
            {
                pdfDocument.Save(fn);
            }
            catch (Exception e)
            {
                Logger.Log.Error("Fehler beim Speichern von " + fn, e);
            }
        }

        /// <summary>
        /// Gibt den vollständigen Dateinamen zurück.
        /// </summary>
        public string FullName
        {
            get
            {
                return System.IO.Path.Combine(
                    this.Path, this.file);
            }
        }

        /// <summary>
        /// Es muss ein Bitmap geschrieben werden.
        /// </summary>
        /// <param name="name">Der Bildname.</param>
        /// <returns>True, falls ein Bitmap unterstützt wird. False bei einem DFU.</returns>
        public override bool SupportsBitmap(string name)
        {
            return true;
        }

        /// <summary>
        /// Schreibt ein Bitmap. Es kann für reines Schreiben eine Leer-Bitmap verwendet werden. 
        /// Je nach Logging 'SuppportsBitmap' wird als 'True' zurück gegeben, sonst 'False'.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="bmp"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public override void WriteBitmap(string name, WriteableBitmap bmp, double width, double height)
        {
            double remainingSpace = rectPage.Bottom - rect.Y;

            const double MAX_HEIGHT = 360d;

            double childHeight = Math.Min(MAX_HEIGHT, height);
            double childHeightPlusMargin = childHeight + 40;

            if (!this.FitsOnPage(childHeightPlusMargin))
            {
                NewPage(0);
                remainingSpace = rectPage.Bottom - rect.Y;
            }

            if (childHeightPlusMargin <= remainingSpace)
            {
                rect = PdfUtils.Offset(rect, 0, 20);
                
                double childWidth = width;
                if (Math.Abs(childHeight - MAX_HEIGHT) < 1.0)
                {
                    childWidth *= MAX_HEIGHT / height;
                }

                Rect rcImg = new Rect(rect.X, rect.Y,
                        Math.Min(rect.Width, childWidth), childHeight);
                this.pdfDocument.DrawImage(bmp, rcImg);

                rect = PdfUtils.Offset(rect, 0, childHeight + 20);
            }
            else
            {
                Logger.Log.Warn(string.Format("Bild der Höhe {0:0.##} kann nicht gezeichnet werden " + 
                    "(Platz: {1:0.##}.", childHeightPlusMargin, remainingSpace));
            }
        }

        /// <summary>
        /// Für einen Berichtsstart reicht es, den Namen des Berichtes zu übergeben. Normalerweise sollte zu diesem Zeitpunkt auch ein
        /// Header geschrieben werden.
        /// </summary>
        /// <param name="reportName"></param>
        public override void Start(string reportName)
        {
            title = reportName;
        }

        /// <summary>
        /// Beendet einen PDFBericht.
        /// </summary>
        /// <param name="reportName"></param>
        public override void End(string reportName)
        {
            AddFooterAndHeader();
        }

        /// <summary>
        /// Nach einem Start kann eine Section gestartet werden, wenn das Berichtsthema wechselt. Es ist eine Art Kapitelüberschrift.
        /// </summary>
        /// <param name="sectionName"></param>
        public override void StartSection(string sectionName)
        {
            StringFormat fmt = new StringFormat();

            PartDescription desc = this.partDescriptions[PDFBericht.Part.Section];
            double top = desc.Margin / 2;

            this.WriteSpace(top);

            string text;

            if (sectionName == "KOSTRA")
            {
                text = title;
                fmt.Alignment = System.Windows.HorizontalAlignment.Center;
            }
            else
            {
                text = sectionName;
                fmt.Alignment = System.Windows.HorizontalAlignment.Left;
            }

            rect = pdfDocument.RenderParagraph(text, desc.Font, fmt, top, desc.Color, rectPage, rect);

            this.WriteSpace(top);
        }

        /// <summary>
        /// Nach einer Section können Unterkapitel beginnen. Es ist eine Art Unterkapitelüberschrift.
        /// </summary>
        /// <param name="sectionName"></param>
        public override void StartSubsection(string sectionName)
        {
            StringFormat fmt = new StringFormat();

            PartDescription desc = this.partDescriptions[PDFBericht.Part.Subsection];
            double top = desc.Margin / 2;

            this.WriteSpace(top);

            string text;

            if (sectionName == "KOSTRA")
            {
                text = title;
                fmt.Alignment = System.Windows.HorizontalAlignment.Center;
            }
            else
            {
                text = sectionName;
                fmt.Alignment = System.Windows.HorizontalAlignment.Left;
            }

            rect = pdfDocument.RenderParagraph(text, desc.Font, fmt, top, desc.Color, rectPage, rect);

            this.WriteSpace(top);
        }

        /// <summary>
        /// Wird eine Section beendet, muss dementsprechend 'EndSection' aufgerufen werden. 
        /// In diesem Berichtssystem spielt dies keine gravierende Rolle. Die eigentlichen Abstände werden über 'Margins' gsetzt.
        /// </summary>
        /// <param name="sectionName"></param>
        public override void EndSection(string sectionName)
        {
            this.WriteSpace(this.partDescriptions[Part.Content].Margin);
        }

        /// <summary>
        /// Schreibt zum 'Content' eine Zeichenkette. Das ist gedacht für normale Text-Ausdrucke.
        /// </summary>
        /// <param name="content"></param>
        public override void WriteNoValueContent(string content)
        {
            PartDescription desc = this.partDescriptions[Part.Content];

            this.pdfDocument.DrawString(content, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X, rect.Y, rect.Width, rect.Height), new StringFormat()
                {
                    Alignment = System.Windows.HorizontalAlignment.Left
                });

            this.WriteSpace(desc.Margin);
        }

        /// <summary>
        /// Schreibt für den 'Content' des Ausdruckes Zeichenketten. 'name' wird für den Name des 'Content' genommen, 'content' 
        /// für den eigentlichen Inhalt.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="content"></param>
        public override void WriteContent(string name, string content, string attrName, string attrContent)
        {
            StringFormat fmt = new StringFormat();
            fmt.Alignment = System.Windows.HorizontalAlignment.Center;

            PartDescription desc = this.partDescriptions[Part.Content];

            int cursor = 0;

            this.pdfDocument.DrawString(name, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X, rect.Y, 80, rect.Height));

            cursor += 80;

            this.pdfDocument.DrawString(":", desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X + cursor, rect.Y, 8, rect.Height));

            cursor += 8;

            if (!string.IsNullOrEmpty(attrContent))
            {
                fmt.Alignment = System.Windows.HorizontalAlignment.Right;

                this.pdfDocument.DrawString(content, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X + cursor, rect.Y, 50, rect.Height), fmt);

                cursor += 60;

                this.pdfDocument.DrawString(attrContent, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X + cursor, rect.Y, 30, rect.Height));
            }
            else
            {
                var widthSecondCol = rect.Width - cursor;

                this.pdfDocument.DrawString(content, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X + cursor, rect.Y, widthSecondCol, rect.Height));
            }

            this.WriteSpace(desc.Margin);
        }

        /// <summary>
        /// Belegt einen Kommentar.
        /// </summary>
        /// <param name="comment"></param>
        public override void WriteComment(string comment)
        {
            PartDescription desc = this.partDescriptions[Part.Comment];

            this.pdfDocument.DrawString(comment, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X, rect.Y, rect.Width, rect.Height), new StringFormat()
                {
                    Alignment = System.Windows.HorizontalAlignment.Left
                });

            this.WriteSpace(desc.Margin);
        }
        
        public override void WriteSplitComment(string comment, string comment2, string delimiter, int widthFirstCol)
        {
            PartDescription desc = this.partDescriptions[Part.Comment];

            var cursor = 0;

            this.pdfDocument.DrawString(comment, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X, rect.Y, widthFirstCol, rect.Height));

            cursor += widthFirstCol;

            this.pdfDocument.DrawString(delimiter, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X + cursor, rect.Y, 8, rect.Height), new StringFormat()
                {
                    Alignment = System.Windows.HorizontalAlignment.Center
                });

            cursor += 8;

            this.pdfDocument.DrawString(comment2, desc.Font, System.Windows.Media.Colors.Black
                , new Rect(rect.X + cursor, rect.Y, rect.Width - widthFirstCol - 8, rect.Height));

            this.WriteSpace(desc.Margin);
        }

        /// <summary>
        /// Bei einem Tabellennamen gibt es zwei Möglichkeiten - ohne Tabellennamen oder mit. 
        /// In einer Exeltabelle gibt es zusätzlich die Möglichkeit, einen Anker (z.B. B3) anstatt eines Namens zu verwenden.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="headerDescription"></param>
        protected override void StartTable(string tableName, EvdaniaHeaderDescripition headerDescription)
        {
            this.rectRow = rect;

            PartDescription desc = this.partDescriptions[Part.Table];
            this.rectRow.Height = desc.Size.Height + 1.3 * desc.Margin;
            
            double height = 0;

            foreach (EvdaniaColumnDescripition header in headerDescription)
            {
                height = Math.Max(pdfDocument.MeasureString(header.Header
                    , desc.Font, desc.GetWidth(header.Width)).Height, height);
            }
            
            this.rectHeader = rect;
            this.rectHeader.Height = height + 1.3 * desc.Margin;

        }

        /// <summary>
        /// Beendet eine Tabelle.
        /// </summary>
        /// <param name="tableName"></param>
        protected override void EndTable(string tableName)
        {

        }

        /// <summary>
        /// Startet den Tabellenkopf.
        /// </summary>
        protected override void StartTableHeader()
        {
            if (!this.FitsOnPage(rectHeader.Height))
            {
                NewPage(this.tableMargin);
            }

            this.rectHeader.X = rect.X;
            this.rectHeader.Y = rect.Y;

            TraceRect("STH: rectHeader", rectHeader);
        }
        
        /// <summary>
        /// Beendet den Tabellenkopf.
        /// </summary>
        protected override void EndTableHeader()
        {
            this.rect = PdfUtils.Offset(rect, 0, rectHeader.Height);

            TraceRect("ETH: rect", rect);
        }

        /// <summary>
        /// Startet eine Zeile in einer Tabelle.    
        /// </summary>
        protected override void StartRow()
        {
            this.rectRow.X = rect.X;
            this.rectRow.Y = rect.Y;

            TraceRect("SR: rectRow", rectRow);
        }

        /// <summary>
        /// Beendet eine Zeile der Tabelle.
        /// </summary>
        protected override void EndRow()
        {
            this.rect = PdfUtils.Offset(rect, 0, rectRow.Height);
            TraceRect("ER: rect", rect);
        }

        /// <summary>
        /// Schreibt eine Zelle in der Tabelle mit einer bestimmten Ausrichtung.
        /// </summary>
        /// <param name="content">Inhalt ist string, der dann geschrieben wird.</param>
        /// <param name="desc">Tabellenbeschreibung mit Spaltenbreite und -inhalt.</param>
        /// <param name="alignment">Von Kommastellen abhängige Ausrichtung.</param>
        protected override void WriteCell(EvdaniaColumnDescripition desc, string content,
            System.Windows.HorizontalAlignment alignment)
        {
            WriteCell(desc, content, false, alignment);
        }

        /// <summary>
        /// Schreibt eine Spaltenbezeichnung.
        /// </summary>
        /// <param name="desc">Tabellenbeschreibung mit Spaltenbreite und -inhalt.</param>
        protected override void WriteColumnHeader(EvdaniaColumnDescripition desc)
        {
            WriteCell(desc, desc.Header, true, GetAlignment(desc));
        }

        /// <summary>
        /// Zeilenumbruch in der Tabelle. Kann noch spezifische Methoden aufrufen.
        /// </summary>
        /// <returns>True, falls eine neue Seite aufegemacht wird, sonst false.</returns>
        protected override bool RewriteTableHeader()
        {
            bool newPage = false;
            if (!this.FitsOnPage(rectRow.Height))
            {
                NewPage(this.tableMargin);
                newPage = true;
            }
            return newPage;
        }

        /// <summary>
        /// Dies ist noch als Fehlerunterstützung gedacht.
        /// </summary>
        /// <param name="klasse"></param>
        private void WriteKlasse(KostraSOLNEREX.Data.Klasse klasse)
        {

        }

        /// <summary>
        /// Fügt in die Zeile einen leeren Abstand ein. Hier wird ebenfalls ein Zeilenumbruch vorgenommen falls
        /// notwendig.
        /// </summary>
        /// <param name="height"></param>
        public void WriteSpace(double height)
        {
            rect = pdfDocument.RenderSpace(rectPage, rect, height);
        }

        /// <summary>
        /// Initialisierung.
        /// </summary>
        private void Init()
        {
            this.rectPage = CreateAreaRect(pdfDocument.PageRectangle, Area.Content);
            
            this.partDescriptions.AddPartDescription(pdfDocument, Part.Section, "Consolas", 17, false, 6.0);
            this.partDescriptions.AddPartDescription(pdfDocument, Part.Subsection, "Calibri", 8, true, 1.0);
            this.partDescriptions.AddPartDescription(pdfDocument, Part.Content, "Calibri", 10, false, 4.0);
            this.partDescriptions.AddPartDescription(pdfDocument, Part.Comment, "Calibri", 8, false, 4.0);
            this.partDescriptions.AddPartDescription(pdfDocument, Part.Table, "Calibri", 6, false);
            this.partDescriptions.AddPartDescription(pdfDocument, Part.Footer, "Calibri", 7, false);
            this.partDescriptions.AddPartDescription(pdfDocument, Part.Header, "Calibri", 16, false);
            this.partDescriptions.AddPartDescription(pdfDocument, Part.HeaderSecond, "Calibri", 11, false);
        }

        /// <summary>
        /// Für jede Seite wird aufgrund ihrer Größe ein Content-Bereich erzeugt.
        /// </summary>
        /// <param name="pageRect">PageRect der momentanen Seite.</param>
        /// <returns>Ein auf die Seite angepasster, zeichnungsfähiger Bereich.</returns>
        private Rect CreateAreaRect(Rect pageRect, Area area)
        {
            double xLeft = pageRect.X + this.leftMargin;

            double yTop;
            double width = pageRect.Width - (this.leftMargin + this.rightMargin);
            double height;

            switch (area)
            {
                case Area.Header:
                    yTop = pageRect.Y + this.topMargin;
                    height = 50;
                    width *= 0.9;
                    break;

                case Area.Content:
                    yTop = pageRect.Y + this.topMargin + 50;
                    height = pageRect.Height - (this.topMargin + 50 + 40 + this.bottomMargin);
                    break;

                case Area.Footer:
                    yTop = pageRect.Bottom - (40 + this.bottomMargin);
                    height = 40;
                    break;

                default:
                    yTop = pageRect.Y + 50;
                    height = pageRect.Height - (this.topMargin + 50 + 40 + this.bottomMargin);
                    break;
            }

            return new Rect(xLeft, yTop, width, height);
        }

        /// <summary>
        /// Ebenfalls nach dem Schließen des PDF-Dokumentes wird für jede Seite Header und Footer 
        /// geschrieben. Der Titel im Header muss vor dem Öffnen angegeben werden.
        /// </summary>
        public void AddFooterAndHeader()
        {
            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = System.Windows.VerticalAlignment.Center;

            C1.WPF.Pdf.Pen gentlePen = new C1.WPF.Pdf.Pen(System.Windows.Media.Colors.DarkGray, 0.1);

            PartDescription descHeader = this.partDescriptions[Part.Header];
            PartDescription descHeaderSecond = this.partDescriptions[Part.HeaderSecond];
            PartDescription descFooter = this.partDescriptions[Part.Footer];

            for (int i = 0; i < pdfDocument.Pages.Count; i++)
            {
                // Nächste Seite aktivieren
                pdfDocument.CurrentPage = i;

                // Berechnung des Arbeitsbereiches
                Rect r = CreateAreaRect(pdfDocument.PageRectangle, Area.Header);
                Rect topTextArea = new Rect(r.TopLeft, new System.Windows.Size(r.Width, r.Height / 2));
                Rect bottomTextArea = new Rect(
                    new System.Windows.Point(r.TopLeft.X, r.TopLeft.Y + r.Height / 2), 
                    new System.Windows.Size(r.Width, r.Height / 2));

                // Zeichnen 'Header (oben)'
                pdfDocument.DrawString("KOSTRA-SOLNEREX 2010", 
                    descHeader.Font, descHeader.Color, topTextArea, fmt);

                pdfDocument.DrawLine(gentlePen, r.X, topTextArea.Bottom, r.Right * 0.95, topTextArea.Bottom);

                pdfDocument.DrawString("Nach den Vorgaben des Deutschen Wetterdienstes - Hydrometeorologie -",
                    descHeaderSecond.Font, descHeaderSecond.Color, bottomTextArea, fmt);

                // Zeichnen 'Logo'
                var logo = new WriteableBitmap(new System.Windows.Media.Imaging.BitmapImage(
                    new Uri("pack://application:,,,/Images/solnerex.png", UriKind.RelativeOrAbsolute)));
                pdfDocument.DrawImage(logo,
                    new Rect(
                        new System.Windows.Point(r.BottomRight.X - 15, r.TopLeft.Y), 
                        new System.Windows.Size(logo.Width / 2.67, logo.Height / 2.67)
                        ));

                // Berechnung des Arbeitsbereiches 'Footer'
                Rect rf = CreateAreaRect(pdfDocument.PageRectangle, Area.Footer);

                Rect rf0 = new Rect(rf.TopLeft,
                    new System.Windows.Size(rf.Width * 0.05, rf.Height + 2));
                Rect logoBounds = new Rect(rf0.TopRight,
                    new System.Windows.Size(rf.Width * 0.1, rf.Height + 2));
                Rect rf1 = new Rect(logoBounds.TopRight,
                    new System.Windows.Size(rf.Width * 0.85, rf.Height + 2));

                topTextArea = new Rect(rf1.TopLeft, new System.Windows.Size(rf1.Width, rf1.Height / 2));
                bottomTextArea = new Rect(
                    new System.Windows.Point(rf1.TopLeft.X, rf1.Y + rf1.Height / 2),
                    new System.Windows.Size(rf1.Width, rf1.Height / 2));

                // Zeichnen 'Footer': 'rf0'/'Linie ganz links', 'Footer (oben)' und 'Footer (unten)'
                pdfDocument.DrawLine(gentlePen, rf0.X, rf0.Top + rf0.Height / 2,
                    rf0.Right, rf0.Top + rf0.Height / 2);

                pdfDocument.DrawLine(gentlePen, topTextArea.X, topTextArea.Bottom,
                    topTextArea.Right, topTextArea.Bottom);

                const string footer = "    {0} {1} · {2} · {3} · Musterweg 1 · D-00000 Musterstadt · www.reports.example · Seite {4} von {5}";
                pdfDocument.DrawString(
                    string.Format(
                        footer, 
                        HelperClassGeneral.AssemblyProduct,
                        HelperClassGeneral.AssemblyFileWithoutBuildRev,
                        HelperClassGeneral.AssemblyCopyright,
                        HelperClassGeneral.AssemblyCompany,
                        i + 1, pdfDocument.Pages.Count),
                    descFooter.Font, descFooter.Color,
                    bottomTextArea, fmt);

                // Zeichnen 'Logo' im Ausdruck
                var logoKostra = new WriteableBitmap(new System.Windows.Media.Imaging.BitmapImage(
                    new Uri("pack://application:,,,/Images/logo_grey.png", UriKind.RelativeOrAbsolute)));
                pdfDocument.DrawImage(logoKostra,
                    new Rect(new System.Windows.Point(logoBounds.Left + logoBounds.Width / 4, logoBounds.Top + logoBounds.Height / 4),
                        new System.Windows.Size(logoBounds.Width * 0.6, (logoBounds.Height-10) * 0.6)
                        ));
            }
        }

        /// <summary>
        /// Schreibt den Inhalt einer Zelle. Passt der Inhalt nicht in die Breite der Zelle, 
        /// wird er nicht geschrieben.
        /// </summary>
        /// <param name="desc"></param>
        /// <param name="content"></param>
        /// <param name="header"></param>
        /// <param name="alignment"></param>
        private void WriteCell(EvdaniaColumnDescripition desc, string content, bool header, 
            System.Windows.HorizontalAlignment alignment)
        {
            if (this.FitsOnPage(rectRow.Height))
            { 
                PartDescription tableDesc = this.partDescriptions[Part.Table];
                double width = tableDesc.GetWidth(desc.Width) + 2 * 1;

                if ((header) ? rectHeader.X + width <= rectPage.Right : this.rectRow.X + width <= rectPage.Right)
                {
                    Rect r = (header) ? rectHeader : rectRow;
                    r.Width = width;

                    if (header || desc.CellStyle == "DauerStyle" || desc.ColumnName == "Wiederkehrzeit")
                    {
                        this.pdfDocument.FillRectangle(this.headerColor, r);
                    }
                    this.pdfDocument.DrawRectangle(new C1.WPF.Pdf.Pen(gridColor, Math.Max(gridWidth, 0.1)), r);

                    Size size = this.pdfDocument.MeasureString(content, tableDesc.Font);

                    if (header)
                    {
                        size = this.pdfDocument.MeasureString(content, tableDesc.Font, tableDesc.GetWidth(desc.Width));
                    }
                    else
                    {
                        size = this.pdfDocument.MeasureString(content, tableDesc.Font);
                    }
                    if (size.Width <= width)
                    {
                        StringFormat fmt = new StringFormat();
                        fmt.Alignment = alignment;

                        double charWidth = tableDesc.GetWidth(1);

                        r = PdfUtils.Inflate(r, -charWidth, -tableDesc.Margin);

                        this.pdfDocument.DrawString(content, tableDesc.Font, tableDesc.Color, r, fmt);
                    }

                    if (header)
                    {
                        this.rectHeader = PdfUtils.Offset(this.rectHeader, width, 0);
                        TraceRect("WC: rectHeader", rectHeader);
                    }
                    else
                    {
                        this.rectRow = PdfUtils.Offset(this.rectRow, width, 0);
                        TraceRect("WC: rectRow", rectRow);
                    }
                }
            }
        }

        /// <summary>
        /// Prüft auf dem Raum auf der Seite. Falls kein Platz mehr vorhanden ist, muss der Zeilenumbruch vorgenommen werden 
        /// (z.B. mit 'NewPage').
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        private bool FitsOnPage(double height)
        {
            return rect.Y + height <= rectPage.Bottom;
        }

        /// <summary>
        /// Anlage einer neuen Seite.
        /// </summary>
        /// <param name="margin"></param>
        public void NewPage(double margin)
        {
            this.pdfDocument.NewPage();
            rect = rectPage;
            rect = PdfUtils.Offset(rect, 0, margin);
        }

        /// <summary>
        /// Debug-Stand.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="rect"></param>
        private void TraceRect(string message, System.Windows.Rect rect)
        {
        }

    }

    /// <summary>
    /// Bietet einige pdf funktionen (dies war bereits im Demoprogram von C1PdfDocument)
    /// </summary>
    public static class PdfUtils
    {
        /// <summary>
        /// Berechnet den Abstandsbereich.
        /// </summary>
        /// <param name="pdf"></param>
        /// <param name="rcPage"></param>
        /// <param name="rc"></param>
        /// <param name="spaceHeight"></param>
        /// <returns></returns>
        public static System.Windows.Rect RenderSpace(this C1PdfDocument pdf, System.Windows.Rect rcPage
            , System.Windows.Rect rc, double spaceHeight)
        {
            if (rc.Y + spaceHeight > rcPage.Bottom)
            {
                pdf.NewPage();
                rc.Y = rcPage.Top;
            }
            return Offset(rc, 0, spaceHeight);
        }

        /// <summary>
        /// Zeichnet und positioniert Paragraph-Dateien.
        /// </summary>
        /// <param name="pdf"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="fmt"></param>
        /// <param name="rcPage"></param>
        /// <param name="rc"></param>
        /// <returns></returns>
        public static System.Windows.Rect RenderParagraph(this C1PdfDocument pdf, string text, Font font, StringFormat fmt, 
            double top, System.Windows.Media.Color color, System.Windows.Rect rcPage, System.Windows.Rect rc)
        {
            return pdf.RenderParagraph(text, font, rcPage, rc, fmt, false, false, top, color);
        }

        /// <summary>
        /// Zeichnet und positioniert Paragraph-Dateien. Platz für Header-Speicherung.
        /// </summary>
        /// <param name="pdf"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="rcPage"></param>
        /// <param name="rc"></param>
        /// <param name="fmt"></param>
        /// <param name="outline"></param>
        /// <param name="linkTarget"></param>
        /// <returns></returns>
        static System.Windows.Rect RenderParagraph(this C1PdfDocument pdf, string text, Font font, 
            System.Windows.Rect rcPage, System.Windows.Rect rc, StringFormat fmt, bool outline, bool linkTarget, 
            double top, System.Windows.Media.Color color)
        {

            rc.Height = (fmt != null)
                    ? pdf.MeasureString(text, font, rc.Width, fmt, 0).Height
                    : pdf.MeasureString(text, font, rc.Width).Height;

            if (rc.Bottom > rcPage.Bottom)
            {
                pdf.NewPage();
                rc.Y = rcPage.Top + top;
            }

            if (fmt != null)
            {
                pdf.DrawString(text, font, color, rc, fmt);
            }
            else
            {
                pdf.DrawString(text, font, color, rc);
            }

            if (outline)
            {
                pdf.DrawLine(Colors.Black, rc.X, rc.Y, rc.Right, rc.Y);
                pdf.AddBookmark(text, 0, rc.Y);
            }

            if (linkTarget)
            {
                pdf.AddTarget(text, rc);
            }

            rc = Offset(rc, 0, rc.Height);
            return rc;
        }

        /// <summary>
        /// Erzeugt einen vergrößerten Rechteck aufgrund der Größen.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <returns></returns>
        public static System.Windows.Rect Inflate(this System.Windows.Rect rc, double dx, double dy)
        {
            rc.X -= dx;
            rc.Y -= dy;
            rc.Width += 2 * dx;
            rc.Height += 2 * dy;
            return rc;
        }

        /// <summary>
        /// Erzeugt einen offset zum Rechteck.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <returns></returns>
        public static System.Windows.Rect Offset(this System.Windows.Rect rc, double dx, double dy)
        {
            rc.X += dx;
            rc.Y += dy;
            return rc;
        }

    }
}
