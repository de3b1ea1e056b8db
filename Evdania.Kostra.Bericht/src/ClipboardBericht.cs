using System;
using System.Collections.Generic;
using System.Windows;
using C1.C1Preview;
using C1.C1Report;
using Evdania.Kostra.Common;
using System.Globalization;
using System.Text;

namespace Evdania.Kostra.Bericht
{
    /// <summary>
    /// Berichtsausgabe in die Zwischenablage
    /// </summary>
    public class ClipboardBericht : BasisBericht
    {
        private List<String> lstColumns;
        private List<int> lstWidths = new List<int>();
        private readonly int descriptionSize = 18;
        private bool firstColumn;
        private StringBuilder bericht;

        // Vorbereitung, damit nur bestimmte Tabellen mit umgebrochenen Spaltnnamen erzeugt werden.
        private bool wrapColumnHeader;
        private List<string> lstTablesWithWrappedColumnHeader = new List<string>();

        public ClipboardBericht()
            : base(CultureInfo.GetCultureInfo("de-DE"))
        {
            bericht = new StringBuilder();
        }

        /// <summary>
        /// Fügt eine Tabelle hinzu, bei der die Spaltennamen (die "Überschriften")
        /// am ersten Leerzeichen aufgetrennt in zwei Zeilen dargestellt werden.
        /// Spaltennamen ohne Leerzeichen werden in der zweiten Zeile dargestellt, die erste Zeile bleibt leer.
        /// </summary>
        public void AddTableWithColumnHeader(string table)
        {
            lstTablesWithWrappedColumnHeader.Add(table);
        }

        #region Überschriebene Methoden

        public override bool Open()
        {
            bericht.Clear();
            return true;
        }

        public override void Close()
        {
            Clipboard.Clear();
            Clipboard.SetText(bericht.ToString());
        }

        public override void Start(string reportName)
        {
            this.AddLine(reportName);

            if (reportName.Length > 0)
            {
                string formattedReportName = CreateFormattedOutput("=", reportName.Length + 1, true, false, '=');
                this.AddLine(formattedReportName);
            }

            bericht.Append(Environment.NewLine);
        }

        public override void End(string reportName) { /* nicht benötigt -- */}

        public override void StartSection(string sectionName)
        {
            bericht.Append(Environment.NewLine);
        }

        public override void StartSubsection(string sectionName)
        {
        }

        public override void EndSection(string sectionName)
        {
            bericht.Append(Environment.NewLine);
        }

        public override void WriteContent(string name, string content, string attrName, string attrContent)
        {
            string formattedName = CreateFormattedOutput(name, descriptionSize, false, true, ' ');

            if (string.IsNullOrEmpty(attrName) || string.IsNullOrEmpty(attrContent))
                this.AddLine(formattedName + " : " + content);
            else
                this.AddLine(formattedName + " : " + content + " " + attrContent);
        }

        public override void WriteComment(string comment)
        {
            this.AddLine(comment); 
        }

        public override void WriteSplitComment(string comment1, string comment2, string delimiter, int width)
        {
        }

        public override void WriteNoValueContent(string content)
        {
            // macht nix -- erwartet Tabellen in der Ausgabe       
        }

        protected override void StartTable(string tableName, EvdaniaHeaderDescripition headerDescription)
        {
            if (lstTablesWithWrappedColumnHeader.Contains(tableName))
            {
                wrapColumnHeader = true;
                lstColumns = new List<string>();
            }
        }

        protected override void EndTable(string tableName)
        {
            WriteLine(false);
            lstWidths.Clear();
            if (wrapColumnHeader)
            {
                wrapColumnHeader = false;
                lstColumns = null;
            }
        }

        protected override void StartTableHeader()
        {
            firstColumn = true;
        }
        protected override void EndTableHeader()
        {
            bericht.Append(Environment.NewLine);
            WriteLine(true);
        }

        protected override void StartRow()
        {
            firstColumn = true;
        }
        protected override void EndRow()
        {
            bericht.Append(Environment.NewLine);
        }

        protected override void WriteColumnHeader(EvdaniaColumnDescripition desc)
        {
            HorizontalAlignment alignment = BasisBericht.GetAlignment(desc);
            if (wrapColumnHeader) // wenn bb sind Spaltnennamen zweizeilig
            {
                string content1, content2;
                if (Split(desc.Header, ' ', out content1, out content2)) // zweizeilig mit Name
                {
                    WriteCell(desc, content1, alignment);
                    content2 = CreateFormattedOutput(content2, desc.Width, alignment, ' ');
                }                
                else // nur einzeilig 
                {                  
                    WriteCellContent(" ", desc.Width, false, true); // leere Spalte zu nur einzeiliger            
                    content2 = CreateFormattedOutput(desc.Header, desc.Width, alignment, ' ');
                }
                lstColumns.Add(content2);
            }
            else
            {
                WriteCell(desc, desc.Header, alignment);
            }
            lstWidths.Add(desc.Width);
        }

        protected override void WriteCell(EvdaniaColumnDescripition desc, String content, HorizontalAlignment alignment)
        {
            bool padLeft, padRight;
            GetAlignment(alignment, out padLeft, out padRight);

            WriteCellContent(content, desc.Width, padLeft, padRight);        
        }

        #endregion

        #region Private Methoden

        private void WriteLine(bool header)  
        {
            if (wrapColumnHeader && header) // wenn im Header umgebrochen werden soll
            {
                firstColumn = true;
                foreach (string content in lstColumns)
                {
                    AddCell(content, content.Length, false, true, ' ', '\t');
                }
                bericht.Append(Environment.NewLine);
            }
            firstColumn = true;         
        }

        /// <summary>
        /// Fügt den formatierten Inhalt der Zeile hinzu.
        /// </summary>
        /// <param name="content">Content welcher der Zeile hinzugefügt werden soll.</param>
        /// <param name="width">Breite für den Inhalt.</param>
        /// <param name="padLeft">True - wenn der Inhalt bündig am rechten Rand ausgerichtet werden soll, ansonsten False.</param>
        /// <param name="padRight">True - wenn der Inhalt bündig am linken Rand ausgerichtet werden soll, ansonsten False.</param>
        private void WriteCellContent(string content, int width, bool padLeft, bool padRight)
        {
            AddCell(content, width, padLeft, padRight, ' ', '\t');
        }

        /// <summary>
        /// Methode zum Hinzufügen einer Zelle.
        /// Die Methode fügt einen formatierten Inhalt der Zelle hinzu.
        /// </summary>
        /// <param name="content">Content welcher der Zeile hinzugefügt werden soll.</param>
        /// <param name="width">Breite für den Inhalt.</param>
        /// <param name="padLeft">True - wenn der Inhalt bündig am rechten Rand ausgerichtet werden soll, ansonsten False.</param>
        /// <param name="padRight">True - wenn der Inhalt bündig am linken Rand ausgerichtet werden soll, ansonsten False.</param>
        /// <param name="paddingChar">Zeichen für die Auffüllung um den Inhalt herum.</param>
        /// <param name="delimiter">Zeichen für den Seperator der Zellen.</param>
        private void AddCell(string content, int width, bool padLeft, bool padRight, char paddingChar, char delimiter)
        {
            if (firstColumn)
                firstColumn = false;
            else
                bericht.Append(string.Format("{0}{1}{0}", paddingChar, delimiter));

            string formattedContent = CreateFormattedOutput(content, width, padLeft, padRight, paddingChar);
            bericht.Append(formattedContent);
        }

        /// <summary>
        /// Methode zum Hinzufügen einer Zeile mit einem Zeilenumbruch am Ende.
        /// </summary>
        /// <param name="content">Inhalt der Zeile.</param>
        private void AddLine(string content)
        {
            bericht.Append(content);
            bericht.Append(Environment.NewLine);
        }

        /// <summary>
        /// Methode zum trennen eines Inhaltes in zwei Bereiche.
        /// Es wird am ersten Trenner, welcher als Parameter übergeben wird, getrennt. 
        /// </summary>
        /// <param name="content">Content der Wörter und Trennzeichen enthält.</param>
        /// <param name="paddingChar">Trennzeichen.</param>
        /// <param name="firstPart">Erster Bereich nach dem Trennen.</param>
        /// <param name="secondPart">Zweiter Bereich nach dem Trennen.</param>
        private static bool Split(string content, char paddingChar, out string firstPart, out string secondPart)
        {
            bool found = false;

            int indexPadding = content.IndexOf(paddingChar);

            // Wörter wurden gefunden
            if (indexPadding != -1)
            {
                found = true;
                firstPart = content.Substring(0, indexPadding);
                secondPart = content.Substring(indexPadding + 1);
            }
            else // keine Wörter vorhanden
            {
                firstPart = string.Empty;
                secondPart = string.Empty;
            }
            
            return found;
        }

        /// <summary>
        /// Methode zum formatieren des Inhaltes.
        /// Der Content wird hierbei abhängig von dem angegebenen Alignement formatiert.
        /// </summary>
        /// <param name="content">Inhalt.</param>
        /// <param name="width">Breite für den zu formatierenden Inhalt.</param>
        /// <param name="alignment">Ausrichtung des Inhaltes (Left, Right, Center).</param>
        /// <param name="paddingChar">Zeichen für die Auffüllung um den Inhalt herum.</param>
        private static string CreateFormattedOutput(string content, int width, HorizontalAlignment alignment, char paddingChar)
        {
            bool padLeft, padRight;

            GetAlignment(alignment, out padLeft, out padRight);

            return CreateFormattedOutput(content, width, padLeft, padRight, paddingChar);
        }

        /// <summary>
        /// Methode zum formatieren des Inhaltes.
        /// Der Content wird hierbei formatiert, dahingegen, an welchen Rändern aufgefüllt werden soll.
        /// </summary>
        /// <param name="content">Inhalt.</param>
        /// <param name="width">Breite für den zu formatierenden Inhalt.</param>
        /// <param name="padLeft">True - wenn der Inhalt bündig am rechten Rand ausgerichtet werden soll, ansonsten False.</param>
        /// <param name="padRight">True - wenn der Inhalt bündig am linken Rand ausgerichtet werden soll, ansonsten False.</param>
        /// <param name="paddingChar">Zeichen für die Auffüllung um den Inhalt herum.</param>
        private static string CreateFormattedOutput(string content, int width, bool padLeft, bool padRight, char paddingChar)
        {
            string formattedContent;

            int lengthDelta = width - content.Length;

            if (lengthDelta < 0)
                formattedContent = content.Substring(0, width);
            else if (lengthDelta == 0)
                formattedContent = content;
            else if (padLeft && padRight)
            {
                int padHalf = lengthDelta / 2;
                formattedContent = content.PadLeft(width - padHalf, paddingChar).PadRight(width, paddingChar);
            }
            else if (padLeft)
                formattedContent = content.PadLeft(width, paddingChar);
            else
                formattedContent = content.PadRight(width, paddingChar);

            return formattedContent;
        }

        /// <summary>
        /// Methode zum liefern der Ausrichtung des Inhaltes (Left, Right, Center).
        /// </summary>
        /// <param name="alignment">Angabe der Ausrichtung des Inhaltes.</param>
        /// <param name="padLeft">True - bei Ausrichtung des Inhaltes am rechten Rand der Zelle, ansonsten False.</param>
        /// <param name="padRight">True - bei Ausrichtung des Inhaltes am linken Rand der Zelle, ansonsten False.</param>
        private static void GetAlignment(HorizontalAlignment alignment, out bool padLeft, out bool padRight)
        {
            switch (alignment)
            {
                case HorizontalAlignment.Left:
                    padLeft = false;
                    padRight = true;
                    break;
                case HorizontalAlignment.Right:
                    padLeft = true;
                    padRight = false;
                    break;
                case HorizontalAlignment.Center:
                    padLeft = true;
                    padRight = true;
                    break;
                default:
                    padLeft = false;
                    padRight = true;
                    Logger.Log.Error("Unbekanntes Alignement" + alignment);    
                    break;
            }
        }


        #endregion
    }
}
