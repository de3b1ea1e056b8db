/*
 * Defines a named table layout made of the durations that form the rows and the column
 * descriptions built from a list of return periods. Two flags choose whether each return period
 * gets a rain-height column, a rain-intensity column or both. CreateHeaderDescription regenerates
 * the columns from the stored return periods and puts a fixed duration column in front, so the
 * flags and Wiederkehrzeiten must be set before it is called. The layout saves and loads itself as
 * XML like the other table types, and its public fields are written too.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System;
using Evdania.Kostra.Common;
using log4net;

namespace Evdania.Kostra.KostraSOLNEREX
{
	public class Tabellenschema
	{
		private static XmlSerializer serializer;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor; it also makes sure both lists exist
		/// on a new object.
		/// </summary>
		public Tabellenschema()
		{
			Dauerstufen = new List<Dauerstufe>();
			SpaltenBeschreibungen = new List<WiederkehrzeitSpaltenBeschreibung>();
		}
        public List<WiederkehrzeitSpaltenBeschreibung> SpaltenBeschreibungen { get; set; }

		public List<Dauerstufe> Dauerstufen { get; set; }

		public string Name { get; set; }

		private static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					serializer = new XmlSerializer(typeof(Tabellenschema));
				}
				return serializer;
			}
		}

		public virtual string Serialize()
		{
			StreamReader reader = null;
			MemoryStream memoryStream = null;
			try
			{
				memoryStream = new MemoryStream();
				Serializer.Serialize(memoryStream, this);
				memoryStream.Seek(0, SeekOrigin.Begin);
				reader = new StreamReader(memoryStream);
				return reader.ReadToEnd();
			}
			finally
			{
				if (reader != null)
				{
					reader.Dispose();
				}
				if (memoryStream != null)
				{
					memoryStream.Dispose();
				}
			}
		}

		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Tabellenschema obj, out Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				obj = Deserialize(xml);
				return true;
			}
			catch (Exception ex)
			{
				exception = ex;
				return false;
			}
		}

		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Tabellenschema obj)
		{
			Exception exception = null;
			return Deserialize(xml, out obj, out exception);
		}

		public static Tabellenschema Deserialize(string xml)
		{
			StringReader stringReader = null;
			try
			{
				stringReader = new StringReader(xml);
				return (Tabellenschema)Serializer.Deserialize(XmlReader.Create(stringReader));
			}
			finally
			{
				if (stringReader != null)
				{
					stringReader.Dispose();
				}
			}
		}

		public virtual bool SaveToFile(string fileName, out Exception exception)
		{
			exception = null;
			try
			{
				SaveToFile(fileName);
				return true;
			}
			catch (Exception ex)
			{
				exception = ex;
				return false;
			}
		}

		public virtual void SaveToFile(string fileName)
		{
			StreamWriter streamWriter = null;
			try
			{
				string xml = Serialize();
				FileInfo fileInfo = new FileInfo(fileName);
				streamWriter = fileInfo.CreateText();
				streamWriter.WriteLine(xml);
				streamWriter.Close();
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Dispose();
				}
			}
		}

		public static bool LoadFromFile(string fileName, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Tabellenschema obj, out Exception exception)
		{
			exception = null;
			obj = null;
			try
			{
				obj = LoadFromFile(fileName);
				return true;
			}
			catch (Exception ex)
			{
				exception = ex;
				return false;
			}
		}

		public static bool LoadFromFile(string fileName, out Tabellenschema obj)
		{
			Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}

		public static Tabellenschema LoadFromFile(string fileName)
		{
			FileStream fileStream = null;
			StreamReader streamReader = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				streamReader = new StreamReader(fileStream);
				string xml = streamReader.ReadToEnd();
				streamReader.Close();
				fileStream.Close();
				return Deserialize(xml);
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Dispose();
				}
				if (streamReader != null)
				{
					streamReader.Dispose();
				}
			}
		}

		/// <summary>
		/// Read by AddWiederkehrzeiten: _zeigeRN adds intensity (Spende) columns, _zeigeHN adds
		/// height (Hoehe) columns.
		/// </summary>
		public bool _zeigeRN;
        public bool _zeigeHN;

        /// <summary>
        /// Kept so CreateHeaderDescription can rebuild the columns; while it is null,
        /// CreateHeaderDescription throws NullReferenceException.
        /// </summary>
        public double[] Wiederkehrzeiten;

        /// <summary>
        /// Chains to the parameterless constructor so the lists exist before the fields are set.
        /// </summary>
        public Tabellenschema(string name, bool zeigeHN, bool zeigeRN)
            : this()
        {
            Name = name;
            _zeigeHN = zeigeHN;
            _zeigeRN = zeigeRN;
        }

        /// <summary>
        /// Appends without clearing, so calling it twice with the same values lists each duration
        /// twice.
        /// </summary>
        public void AddDauerstufen(IEnumerable<double> dauerstufen)
        {
            foreach (var wert in dauerstufen)
            {
                Dauerstufen.Add(new Dauerstufe() { Wert = wert });
            }
        }

		/// <summary>
		/// Replaces all column descriptions. For wkz {1, 2} with both flags set, the order is Hoehe
		/// 1, Spende 1, Hoehe 2, Spende 2. With neither flag set, no columns are made but the
		/// periods are still stored.
		/// </summary>
		public void AddWiederkehrzeiten(double[] wkz)
		{
			SpaltenBeschreibungen.Clear();
			Wiederkehrzeiten = wkz;
			foreach (var wiederkehrzeit in wkz)
			{
				if(_zeigeHN)
					AddSpaltenBeschreibung(wiederkehrzeit, Gruppe.Hoehe);

				if(_zeigeRN)
					AddSpaltenBeschreibung(wiederkehrzeit, Gruppe.Spende);
			}
		}

		public Evdania.Kostra.Common.EvdaniaHeaderDescripition CreateHeaderDescription()
		{
			// Rebuilds from the stored periods and the current flags, discarding any column
			// descriptions loaded from XML or set by hand.
			AddWiederkehrzeiten(Wiederkehrzeiten);

			var hd = new EvdaniaHeaderDescripition();

			// The duration column always comes first, as a string column 12 wide.
			hd.AddColumnDescription("Dauerstufe", typeof(string), "Dauerstufe", null, 12, "DauerStyle", "DauerHeaderStyle");
			hd.AddRange(SpaltenBeschreibungen.Cast<EvdaniaColumnDescripition>());

			return hd;
		}

		public List<double> GetDauerstufen()
		{
			// Returns the values in list order as a new list; editing it does not change
			// Dauerstufen.
			return (from Dauerstufe ds in Dauerstufen select ds.Wert).ToList<double>();
        }

        /// <summary>
        /// GruppenId takes the enum's integer value, which the column's Gruppe property converts
        /// back.
        /// </summary>
        private void AddSpaltenBeschreibung(double wiederkehrzeit, Gruppe gruppe)
        {
            WiederkehrzeitSpaltenBeschreibung wkzSBeschreibung = new WiederkehrzeitSpaltenBeschreibung();
            wkzSBeschreibung.GruppenId = (int)gruppe;
            wkzSBeschreibung.Wiederkehrzeit = wiederkehrzeit;
            SpaltenBeschreibungen.Add(wkzSBeschreibung);
        }
    }
}
