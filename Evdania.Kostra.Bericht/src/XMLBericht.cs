using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

using Evdania.Kostra.Common;
using Evdania.Kostra.Io;

using KostraSOLNEREX.Data;

using log4net;

namespace Evdania.Kostra.Bericht
{
	/// <summary>
	/// Grundklasse zum Exportieren der Daten in XML-Format
	/// </summary>
	public class XMLBericht : BasisBericht
	{
        #region private Felder (5)

        private string filename;
		private KostraXmlWriter xmlWriter;
        private string defaultfile;
        private string path;

        /// <summary>
        /// Mapper der Element-Namen der Spalten-Beschreibungen auf die Element-Namen im XML-Dokument 
        /// (z.B. wenn für das Element der Spalten-Beschreibung "Dauer" im XML-Dokument "D" verwendet werden soll)
        /// </summary>
        private Dictionary<string,string> dictFullElementNames = new Dictionary<string, string>();

        #endregion private Felder

        #region Konstruktoren (1)
        /// <summary>
        /// Konstruktor der XMLBericht-Klasse. 
        /// </summary>
        /// <param name="path">Pfad</param>
        /// <param name="defaultfile">Default-Dateiname</param>
        /// <returns>Neue Instanz der XMLBericht-Klasse</returns>
        public XMLBericht(string path, string defaultfile) : base(System.Globalization.CultureInfo.InvariantCulture)
        {
            this.path = path;
            this.defaultfile = defaultfile;
        }
        #endregion Konstruktoren

        #region Oeffentliche Methoden

        /// <summary>
        /// Methode zum Öffnen einer Datei zum Schreiben
        /// </summary>
        /// <returns>true wenn das Öffnen erfolgreich war</returns>
        public override bool Open()
        {
            return Open(path, defaultfile, "XML Dokument", "xml");
        }

        /// <summary>
        /// Methode zum Schließen der geöffneten Datei
        /// </summary>
        public override void Close()
        {
            XmlWriter.Close();
        }

        /// <summary>
        /// Methode zum Starten des Berichts
        /// </summary>
        public override void Start(string reportName)
        {
            xmlWriter.WriteStartDocument(true);

            // Root-Element schreiben
            xmlWriter.WriteStartElement("solnerex:solnerex");
            xmlWriter.WriteAttributeString("xmlns", "solnerex", null, "http://www.solnerex.de");

            // Programm-Section schreiben
            WriteProgrammSection();
        }

        /// <summary>
        /// Methode zum Beenden des Berichts
        /// </summary>
        public override void End(string reportName)
        {
            xmlWriter.WriteEndElement(); // solnerex

            xmlWriter.WriteEndDocument();
        }


        /// <summary>
        /// Methode zum Starten einer Section
        /// </summary>
        /// <param name="sectionName">Anzeigetext der Section</param>
        public override void StartSection(string sectionName)
        {
            xmlWriter.WriteStartElement(GetFullElementName(sectionName));
        }

        /// <summary>
        /// Methode zum Starten einer Subsection
        /// </summary>
        /// <param name="sectionName">Anzeigetext der Subsection</param>
        public override void StartSubsection(string sectionName)
        {
        }

        /// <summary>
        /// Methode zum Beenden einer Section
        /// </summary>
        /// <param name="sectionName">Anzeigetext der Section</param>
        public override void EndSection(string sectionName)
        {
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Methode zum Schreiben eines Strings
        /// </summary>
        /// <param name="name">Anzeigebezeichnung des Strings</param>
        /// <param name="content">Wert des Strings</param>
        /// <param name="attrName">Attribut-Name als optionaler Parameter</param>
        /// <param name="attrContent">Inhalt des Attribute als optionaler Parameter</param>
        public override void WriteContent(string name, string content, string attrName, string attrContent)
        {
            // Bezeichner des Inhaltes schreiben
            if (string.IsNullOrEmpty(attrName) || string.IsNullOrEmpty(attrContent))
            {
                // Es sind keine Attribute mit angegeben, daher Schreiben in einer Zeile
                XmlWriter.WriteValueWithTag(name, content);
            }
            else // Es sind Attribute mit angegeben
            {
                // Start-Tag schreiben
                XmlWriter.WriteStartElement(name);

                // Attribut schreiben
                XmlWriter.WriteAttributeString(attrName, attrContent);

                // Inhalt schreiben
                XmlWriter.WriteValue(content);

                // End-Tag schreiben
                XmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Methode zum Schreiben eines Kommentars
        /// </summary>
        public override void WriteComment(string comment)
        {
            // Noch nicht realisiert
        }


        /// <summary>
        /// Methode zum Schreiben eines durch Zeilenumbruch geteilten Kommentars
        /// </summary>
        public override void WriteSplitComment(string comment1, string comment2, string delimiter, int width)
        {
            // Noch nicht realisiert
        }

        /// <summary>
        /// Methode zum Schreiben eines kommentarisiertem Inhaltes ohne Wert
        /// </summary>
        public override void WriteNoValueContent(string content)
        {
            // Noch nicht realisiert
        }


        /// <summary>
        /// Methode zum Beginnen einer Tabelle
        /// </summary>
        /// <param name="tableName">Name der Tabelle</param>
        /// <param name="headerDescription">Headerbeschreibung</param>
        protected override void StartTable(string tableName, EvdaniaHeaderDescripition headerDescription)
        {
           XmlWriter.WriteStartElement(GetFullElementName(tableName));
        }

        /// <summary>
        /// Methode zum Beenden einer Tabelle
        /// </summary>
        protected override void EndTable(string tableName)
        {
            XmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Methode zum Starten des Headers der Tabelle
        /// </summary>
        protected override void StartTableHeader()
        {
            // Keine Unterstützung der Headerzeile
        }

        /// <summary>
        /// Methode zum Beenden des Headers der Tabelle
        /// </summary>
        protected override void EndTableHeader()
        {
            // Keine Unterstützung der Headerzeile
        }

        /// <summary>
        /// Methode zum Starten einer neuen Zeile
        /// </summary>
        protected override void StartRow()
        {
            // Keine Unterstützung des Zeilen-Elements
        }

        /// <summary>
        /// Methode zum Beenden einer Zeile
        /// </summary>
        protected override void EndRow()
        {
            // Keine Unterstützung des Zeilen-Elements
        }

        /// <summary>
        /// Methode zum Schreiben einer Zelle
        /// </summary>
        /// <param name="desc">Beschreibung der Spalte</param>
        /// <param name="content">Inhalt der Zelle</param>
        /// <param name="alignment">horizontales Alignment der Zelle</param>
        protected override void WriteCell(EvdaniaColumnDescripition desc, string content, HorizontalAlignment alignment)
        {
            WriteContent(desc.Header, content);
        }

        /// <summary>
        /// Methode zum Schreiben des Header einer Spalte
        /// </summary>
        /// <param name="desc">Spaltenbeschreibung</param>
        protected override void WriteColumnHeader(EvdaniaColumnDescripition desc)
        {
            // Nicht unterstützt
        }

        #endregion Oeffentliche Methoden

        #region Geschuetzte Methoden

        /// <summary>
        /// Methode zum Auswaehlen einer Datei
        /// </summary>
        /// <param name="path">aktueller Pfad</param>
        /// <param name="file">Default-Dateiname</param>
        /// <param name="description">Bezeichnung der Dateiart</param>
        /// <param name="suffix">Dateierweiterung</param>
        /// <returns>true wenn eine Datei ausgewaehlt und zum Schreiben geoeffnet wurde</returns>
        protected bool Open(string path, string file, string description, string suffix)
        {
            bool open = false;
            string filename = string.Empty;
            if (FileTools.SelectFile(path, file, description, suffix, true, ref filename))
            {
                this.filename = filename;
                this.xmlWriter = new KostraXmlWriter(this.filename, System.Text.Encoding.Default);
                open = true;
            }

            return open;
        }

        /// <summary>
        /// Methode zum Schreiben einer Wiederkehrzeit
        /// </summary>
        /// <param name="wiederkehrzeit">Wiederkehrzeit</param>
        /// <param name="headerDesc">Headerbeschreibung der Wiederkehrzeit</param>
        /// <param name="grunddaten">Grunddaten der Wiederkehrzeit</param>
        protected override void WriteWiederkehrzeit(EWiederkehrzeit wiederkehrzeit, EvdaniaHeaderDescripition headerDesc, Grunddaten grunddaten, Berechnung berechnung)
        {
            // Wiederkehrzeit schreiben
            XmlWriter.WriteStartElement(GetFullElementName("T"));
            XmlWriter.WriteAttributeString("a", Wiederkehrzeiten.GetWiederkehrzeit(wiederkehrzeit).ToString("0.0", new System.Globalization.NumberFormatInfo() { NumberDecimalSeparator = "." }));


            // Daten zu den Klassen schreiben
            foreach (Klasse klasse in grunddaten.GetKlassen(wiederkehrzeit))
            {
                double klassenmitte = grunddaten.GetGrundwertEinzel(wiederkehrzeit, klasse.Dauer);
                WriteKlasse(klasse, klassenmitte);
            }

            XmlWriter.WriteEndElement();
        }

        private void WriteKlasse(Klasse klasse, double klassenmitte)
        {
            XmlWriter.WriteStartElement(GetFullElementName("D"));
            XmlWriter.WriteAttributeString("dauer", Convert.ToString(klasse.Dauer));
            XmlWriter.WriteAttributeString("einheit", "min");
            XmlWriter.WriteValueWithTag("ug", klasse.GrenzeUnten);
            XmlWriter.WriteValueWithTag("hN", klassenmitte);
            XmlWriter.WriteValueWithTag("og", klasse.GrenzeOben);
            XmlWriter.WriteEndElement();
        }


        /// <summary>
        /// Methode zum Schreiben des ProgrammSections<br></br>
        /// fügt ProductName Versionsnummer und Erstellungsdatum hinzu
        /// </summary>
        protected void WriteProgrammSection()
        {
            StartSection("Programm");

            xmlWriter.WriteValueWithTag("Programmname", HelperClassGeneral.ProductName);
            Version versionnumber = HelperClassGeneral.AssemblyFileVersion;
            xmlWriter.WriteValueWithTag("Programmversion", string.Format("{0}.{1}.{2}" , versionnumber.Major, versionnumber.Minor, versionnumber.Build  ));
            xmlWriter.WriteValueWithTag("Erstellungsdatum", DateTime.Now);
            EndSection("Programm");
        }

        /// <summary>
        /// Methode zum Hinzufuegen eines Usage-Namens
        /// </summary>
        /// <param name="elementName">Element-Name definiert in der Beschreibung</param>
        /// <param name="fullElementName">Element-Name im Zielelement</param>
        protected void AddFullElementName(string elementName, string fullElementName)
        {
            dictFullElementNames.Add(elementName, fullElementName);
        }

        /// <summary>
        /// Methode zum Auslesen des Element-Namen im Zielelement
        /// </summary>
        /// <param name="elementName">Element-Name definiert in der Beschreibung</param>
        /// <returns>Element-Name im korrespondierenden Zielelement</returns>
        protected string GetFullElementName(string elementName)
        {
            string fullElementName;
            if (dictFullElementNames.TryGetValue(elementName, out fullElementName))
            {
                return fullElementName;
            }
            else
            {
                return elementName;
            }
        }

        protected KostraXmlWriter XmlWriter
        {
            get
            {
                return xmlWriter;
            }
        }

        protected string Defaultfile
        {
            get
            {
                return defaultfile;
            }
        }

        protected string Path
        {
            get
            {
                return path;
            }
        }
        #endregion Geschuetzte Methoden
    }
}
