/*
 * Writes one grid cell's rainfall statistics as an indented XML file. WriteXmlFile opens the
 * writer, writes the root and a Programm block, then calls the Kostra, Daten and Grunddaten
 * section writers in that fixed order. Each section writer closes every element it opens, so the
 * next section lands back under the root. Constructor values are only read afterwards; the depth
 * table comes with each call, and any exception becomes a message box and a false result.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;

using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.Io
{
	public class KostraDwdw2010XmlWriter
	{
		/// <summary>
		/// Stored as given; m_schluessel and m_grunddaten are used without a null check, while
		/// m_location may be null.
		/// </summary>
		private readonly KostraSOLNEREX.Data.GrundSchluessel m_schluessel;
		private readonly KostraSOLNEREX.Data.Grunddaten m_grunddaten;
		private readonly KostraSOLNEREX.Data.Location m_location;
		private readonly KostraSOLNEREX.Data.EKOSTRABerechnungsverfahren m_verfahren;
		private readonly string m_description;

		public KostraDwdw2010XmlWriter(
			KostraSOLNEREX.Data.Grunddaten grunddaten,
			KostraSOLNEREX.Data.Location location,
			KostraSOLNEREX.Data.GrundSchluessel schluessel,
			KostraSOLNEREX.Data.EKOSTRABerechnungsverfahren verfahren,
			string description)
		{
			m_schluessel = schluessel;
			m_grunddaten = grunddaten;
			m_location = location;
			m_verfahren = verfahren;
			m_description = description;
		}

		/// <summary>
		/// Schreibt eine XML-Datei im Format des SOLNEREX 2010R mit den übergebenen Daten
		/// </summary>
		/// <param name="strDateiName">Pfad und Dateiname, unter denen die XML-Datei geschrieben wird</param>
		/// <param name="daten">Das zu schreibende Regenspendenobjekt</param>
		/// <returns>True, wenn die Datei geschrieben wurde</returns>
		public bool WriteXmlFile(string strDateiName, KostraSOLNEREX.Data.RegenSpenden daten)
		{
			try
			{
				// Under .NET Framework, Encoding.Default is the machine's ANSI code page, so
				// non-ASCII text is stored in that code page; the using block closes the file on
				// both the return and the exception path.
				using (KostraXmlWriter xwt = new KostraXmlWriter(strDateiName, System.Text.Encoding.Default))
				{
					// Einstellungen für XML-Datei vornehmen...
					xwt.Formatting = Formatting.Indented;

					// XML-Deklaration schreiben...
					xwt.WriteStartDocument();

					// Erstes Element ist die Wurzel (Format: "solnerex")...
					xwt.WriteStartElement("solnerex:solnerex");
					// Prefix "xmlns" with local name "solnerex" writes the declaration that binds the
					// solnerex prefix used in the root's name.
					xwt.WriteAttributeString("xmlns", "solnerex", null, "http://www.solnerex.de");

					// Sektion "Programm" schreiben...
					xwt.WriteStartElement("Programm");
					xwt.WriteValueWithTag("Programmname", "KOSTRA-SOLNEREX 2010");
					// Only three version parts are written, so parts 1, 2, 3, 4 appear as "1.2.3".
					Version version = HelperClassGeneral.AssemblyFileVersion;
					xwt.WriteValueWithTag("Programmversion",
						string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build));
					xwt.WriteValueWithTag("Erstellungsdatum", DateTime.Now);

					// Sektion "Programm" wieder schließen...
					xwt.WriteEndElement();

					// Sektion "Kostra" schreiben...
					WriteXmlSectionKostra(xwt);

					// Sektion "Daten" schreiben...
					WriteXmlSectionDaten(xwt, daten);

					// Sektion "Grunddaten" schreiben...
					WriteXmlSectionGrundDaten(xwt);

					// Format-Element schließen...
					xwt.WriteEndElement();

					// Dokument schließen...
					xwt.WriteEndDocument();

					// Schreiben der XML-Datei..
					xwt.Flush();
					
					// ... und Schließen des XML-Writers.
					return true;
				}
			}
			catch (Exception ex)
			{
				// Every failure, including an unwritable path, ends here, and the caller only sees
				// false.
				MessageBox.Show(ex.Message);
				return false;
			}
		}

		private void WriteXmlSectionKostra(KostraXmlWriter xwt)
		{
			// Sektion Kostra beginnen...
			xwt.WriteStartElement("KOSTRA");

			// These four values are fixed text, independent of the constructor arguments.
			xwt.WriteValueWithTag("KOSTRA-Datenquelle", "KOSTRA-SOLNEREX 2010R");
			xwt.WriteValueWithTag("KOSTRA-Datenbasis", "1951-2010");
			xwt.WriteValueWithTag("Bemerkung", m_description);
			xwt.WriteValueWithTag("Zeitspanne", "Januar - Dezember");
			xwt.WriteValueWithTag("Rasterfeldspalte", m_schluessel.Spalte);
			xwt.WriteValueWithTag("Rasterfeldzeile", m_schluessel.Zeile);
			
			xwt.WriteValueWithTag("Klassenfaktor", m_grunddaten.KlassenfaktorDescription);
			// Without a location the Ortsname element is left out rather than written empty.
			if (m_location != null)
			{
				xwt.WriteValueWithTag("Ortsname", m_location.BerichtsName);
			}
			xwt.WriteValueWithTag("Berechnungsmethode", KostraSOLNEREX.Data.EnumConversion.GetVerfahrenBeschreibung(m_verfahren));

			// Sektion Kostra beenden...
			xwt.WriteEndElement();
		}

		private void WriteXmlSectionDaten(KostraXmlWriter xwt, KostraSOLNEREX.Data.RegenSpenden daten)
		{
			xwt.WriteStartElement("Daten");
			// Durations are the outer loop, so 3 durations and 2 lists give 3 D elements with 2 T
			// each, every T holding depth hN and intensity RN.
			foreach (double dauer in daten.Dauern)
			{
				xwt.WriteStartElement("D");
				xwt.WriteAttributeString("dauer", dauer.ToString());
				xwt.WriteAttributeString("einheit", "min");
				foreach (RegenWertListe jlist in daten.Regenwerte)
				{
					xwt.WriteStartElement("T");
					// The invariant N1 format always uses a point, so a return period of 2 is
					// written as "2.0" on any machine.
					xwt.WriteAttributeString("a", jlist.Jaehrlichkeit.ToString("N1", CultureInfo.InvariantCulture));
					xwt.WriteValueWithTag("hN", jlist.GetHnForDauer(dauer));
					xwt.WriteValueWithTag("RN", jlist.GetRnForDauer(dauer));
					xwt.WriteEndElement();
				}
				xwt.WriteEndElement();
			}
			xwt.WriteEndElement();
		}

		private void WriteXmlSectionGrundDaten(KostraXmlWriter xwt)
		{
			// The nesting is the reverse of Daten: return period outside and duration inside,
			// giving 2 × 4 = 8 D elements, with 1440 and 4320 minutes being one and three days.
			int[] jaehrlichkeiten = new int[] { (int)EWiederkehrzeit.Jaehrlich, (int)EWiederkehrzeit.AlleHundertJahre };
			int[] dauern = new int[] { 15, 60, 1440, 4320 };
			
			// Sektion Grunddaten beginnen...
			xwt.WriteStartElement("Grunddaten");
		
			foreach (int jaehr in jaehrlichkeiten)
			{
				xwt.WriteStartElement("T");
				xwt.WriteAttributeString("a", jaehr.ToString("N1", CultureInfo.InvariantCulture));
				foreach (int dauer in dauern)
				{
					xwt.WriteStartElement("D");
					xwt.WriteAttributeString("dauer", dauer.ToString());
					xwt.WriteAttributeString("einheit", "min");
					// The class is used without a null check, so each combination must yield one;
					// every D holds ug, hN and og in that order.
					KostraSOLNEREX.Data.Klasse klasse = m_grunddaten.GetKlasse((EWiederkehrzeit)jaehr, dauer);
					xwt.WriteValueWithTag("ug", klasse.GrenzeUnten);
					xwt.WriteValueWithTag("hN", m_grunddaten.GetGrundwertEinzel((EWiederkehrzeit)jaehr, dauer));
					xwt.WriteValueWithTag("og", klasse.GrenzeOben);
					xwt.WriteEndElement();
				}
				xwt.WriteEndElement();
			}

			// Sektion Grunddaten beenden...
			xwt.WriteEndElement();
		}
	}
}
