/*
 * Writes rain values as XML: each duration becomes a D element carrying dauer and einheit
 * attributes, with one T element per return period holding an hN and an RN value. Rows arrive by
 * three routes: WriteTable reads an EvdaniaResultTable, WriteRow reads the visible cells of a
 * DataGrid, and WriteCell is fed cell by cell. On the cell route, StartRow sets startrow so that
 * the next WriteCell turns the duration into attributes. StartRow must therefore open the D
 * element before any cell is written, because attributes can only go onto the element that is
 * still open.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.Bericht
{
	/// <summary>
	/// Berichtsklasse zum Exportieren der Daten im speziellen XML-Format
	/// </summary>
	public class RegenwerteXMLBericht : XMLBericht
	{
        /// <summary>
        /// Set by StartRow and cleared by the first WriteCell of that row, so only the first cell
        /// of a row is read as a duration.
        /// </summary>
        public bool startrow;
		#region Konstruktoren (1)

		/// <summary>
		/// Konstruktor der XMLBericht-Klasse. 
		/// </summary>
		/// <param name="path">Pfad</param>
		/// <param name="defaultfile">Default-Dateiname</param>
        /// <param name="din1986">gibt an mit oder ohne KOST-Korrektur exportiert wird</param>
		/// <returns>Neue Instanz der XMLBericht-Klasse</returns>
        public RegenwerteXMLBericht(string path, string defaultfile, bool din1986)
            : base(path, defaultfile)
		{
			// The table named Regenwerte is written as a Daten element, because StartTable
			// resolves its name through GetFullElementName.
			AddFullElementName("Regenwerte", "Daten");
		}
		
        #endregion Konstruktoren

        #region Oeffentliche Methoden

        public override void WriteTable(string tableName, EvdaniaHeaderDescripition headerDescription, EvdaniaResultTable table)
		{
            StartTable(tableName, headerDescription);

            foreach (DataRow row in table.Rows)
            {
                StartRow();

                for (int i = 0; i < headerDescription.Count; i++)
                {
                    if (i == 0)
                    {
                        // The first column holds text such as "2 h", which this parsing turns into
                        // 120 minutes; any unit other than "h" is taken as minutes.
                        string[] dauer = ((string)row[i]).Split(' ');
                        int minuten = Int32.Parse(dauer[0]);
                        if(dauer[1] == "h")
                        {
                            minuten *= 60;
                        }
                        XmlWriter.WriteAttributeString("dauer", minuten.ToString());
                        XmlWriter.WriteAttributeString("einheit", "min");
                    }
                    else
                    {
                        // The second word of the header, with its decimal comma changed to a dot,
                        // becomes the a attribute; for example, "X 0,5" gives "0.5".
                        string wkz = headerDescription[i].Header.Split(' ')[1].Replace(",", ".");

                        // The columns after the first come in pairs, hN then RN. The extra i++
                        // uses up both columns of a pair in one pass, so every value column must
                        // hold a boxed double.
                        double h_n = (double)row[i++];
                        double r_n = (double)row[i];

                        XmlWriter.WriteStartElement("T");
                        XmlWriter.WriteAttributeString("a", wkz);

                        // ToString follows the current culture, so commas are replaced to keep a
                        // dot as the decimal separator.
                        XmlWriter.WriteValueWithTag("hN", h_n.ToString().Replace(",", "."));
                        XmlWriter.WriteValueWithTag("RN", r_n.ToString().Replace(",", "."));

                        XmlWriter.WriteEndElement();
                    }
                }
                EndRow();
            }

            EndTable(tableName);
		}

		/// <summary>
		/// Methode zum Starten einer neuen Zeile
		/// </summary>
		protected override void StartRow()
		{
			// Only Regenwerte is registered in the name map, so this resolves to the plain name D.
			XmlWriter.WriteStartElement(GetFullElementName("D"));
            startrow = true;
		}

		/// <summary>
		/// Methode zum Beenden einer Zeile
		/// </summary>
		protected override void EndRow()
		{
			XmlWriter.WriteEndElement();
		}

        /// <summary>
        /// Methode zum Schreiben einer DataGrid-Zeile
        /// </summary>
        protected override void WriteRow(EvdaniaHeaderDescripition headerDescription, DataGrid dataGrid, int row)
        {
            StartRow();
            for (int j = 0; j < dataGrid.Columns.Count; j++)
            {
                DataGridColumn column = dataGrid.Columns[j];
                if (column != null)
                {
                    // Columns whose header has no description are skipped entirely, and any
                    // exception in a cell is logged without stopping the row.
                    EvdaniaColumnDescripition columnDescription = headerDescription.FindColumnDescriptionByHeader(column.Header.ToString());
                    if (columnDescription != null)
                    {
                        try
                        {
                            DataGridRow dataRow = GetDataGridRow(dataGrid, row);
                            TextBlock celltext = column.GetCellContent(dataRow) as TextBlock;
                            if (j == 0)
                            {
                                int minutes = -1;
                                string unit = null;
                                DauerstufenManager.GetDauerUndEinheit(celltext.Text, true, ref minutes, ref unit);
                                XmlWriter.WriteAttributeString("dauer", minutes.ToString());
                                XmlWriter.WriteAttributeString("einheit", unit);
                            }
                            else
                            {
                                // As in WriteTable, columns pair up, so j moves on to the RN
                                // column here. The header and text of the second column of the
                                // pair supply the return period and the RN value.
                                j++;
                                DataGridColumn column2 = dataGrid.Columns[j];
                                EvdaniaColumnDescripition columnDescription2 = headerDescription.FindColumnDescriptionByHeader(column2.Header.ToString());
                                TextBlock celltext2 = column2.GetCellContent(dataRow) as TextBlock;

                                XmlWriter.WriteStartElement("T");
                                double wkz = 0;
                                int blank = columnDescription2.Header.IndexOf(' ');
                                Wiederkehrzeiten.GetWiederkehrzeit(columnDescription2.Header.Substring(blank + 1), ref wkz);
                                // The invariant culture gives a dot as the decimal separator
                                // regardless of the user's locale.
                                XmlWriter.WriteAttributeString("a", wkz.ToString(System.Globalization.CultureInfo.InvariantCulture));

                                XmlWriter.WriteValueWithTag("hN", celltext.Text.Replace(',', '.'));
                                XmlWriter.WriteValueWithTag("RN", celltext2.Text.Replace(',', '.'));

                                XmlWriter.WriteEndElement();
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log.Warn("Fehler beim Schreiben der Zeile", ex);
                        }

                    }
                }
            }
            EndRow();
        }


		/// <summary>
		/// Methode zum Schreiben einer Zelle
		/// </summary>
		/// <param name="desc">Beschreibung der Spalte</param>
		/// <param name="content">Inhalt der Zelle</param>
		/// <param name="alignment">horizontales Alignment der Zelle</param>
		protected override void WriteCell(EvdaniaColumnDescripition desc, string content, HorizontalAlignment alignment)
		{
            // If the duration cannot be parsed, no attributes are written, but the flag is still
            // cleared so that later cells go down the return-period path.
            if (this.startrow == true)
            {
                int minutes = -1;
                string unit = null;
                if (DauerstufenManager.GetDauerUndEinheit(content, true, ref minutes, ref unit))
                {
                    XmlWriter.WriteAttributeString("dauer", minutes.ToString());
                    XmlWriter.WriteAttributeString("einheit", unit);
                }
                this.startrow = false;
            }
            else
            {
                WriteDauerstufenCell(desc.Header, content);
            }
		}

		/// <summary>
		/// The header must contain a blank after at least one character: the part before it names
		/// the group and the part after it the return period. A header without a blank, or one
		/// starting with a blank, only logs an error and writes nothing.
		/// </summary>
		private void WriteDauerstufenCell(string header, string content)
        {
            int blank = header.IndexOf(' ');
            if (blank > 0)
            {
                string codeGroup = header.Substring(0, blank);
                string wkzString = header.Substring(blank + 1);

                // The T element is opened before the return period is checked, so an unreadable
                // return period still leaves an empty T element.
                XmlWriter.WriteStartElement(GetFullElementName("T"));

                double wkz = 0;
                if (Wiederkehrzeiten.GetWiederkehrzeit(wkzString, ref wkz))
                {
                    XmlWriter.WriteAttributeString("a", wkz.ToString("0.0", new System.Globalization.NumberFormatInfo() { NumberDecimalSeparator = "." }));

                    Gruppe type = EnumConversion.GetGruppe(codeGroup);
                    // A Beschreibung column carries both values as "hN RN" separated by one blank.
                    // Any other group writes a single value, as hN for Hoehe and as RN otherwise.
                    if (type == Gruppe.Beschreibung)
                    {
                        string[] columnData = content.Split(' ');
                        if (columnData.Count() == 2)
                        {
                            WriteHoeheSpendeCell(true, columnData[0]);
                            WriteHoeheSpendeCell(false, columnData[1]);
                        }
                        else
                        {
                            Logger.Log.Warn("Fehlerhaftes Format des Inhalts " + content + " der Spalte " + header);
                        }
                    }
                    else
                    {
                        WriteHoeheSpendeCell(type == Gruppe.Hoehe, content);
                    }
                }
                else
                {
                    Logger.Log.Warn("Fehlerhaftes Format der Wiederkehrzeit " + wkzString);
                }
                XmlWriter.WriteEndElement();
            }
            else
            {
                Logger.Log.Error("Fehlerhaftes Format der Spalte " + header);
            }
        }

		private void WriteHoeheSpendeCell(bool hoehe, string content)
        {
            string name = hoehe ? "hN" : "RN";
            try
            {
                double dvalue = Convert.ToDouble(content);
                XmlWriter.WriteValueWithTag(name, dvalue);
            }
            catch (Exception ex)
            {
                Logger.Log.Error("Fehlerhaftes Format des Inhalts " + content, ex);
            }
        }
		#endregion Geschuetzte Methoden
	}
}
