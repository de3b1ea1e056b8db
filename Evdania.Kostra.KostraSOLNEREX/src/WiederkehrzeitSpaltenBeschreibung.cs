/*
 * Describes one column of a rain table, picked by a return period (Wiederkehrzeit) and a group
 * number (GruppenId). Every display property the base column description asks for is derived from
 * the Gruppe that GruppenId converts to: value type, column name, header text, number format, cell
 * and header style, and width. Changing the group id therefore changes all of them together. The
 * same XML save and load methods as the other table types let the description travel inside a
 * stored table schema.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;
using log4net;

namespace Evdania.Kostra.KostraSOLNEREX
{
	public class WiederkehrzeitSpaltenBeschreibung : EvdaniaColumnDescripition
	{
		private static XmlSerializer serializer;

		/// <summary>
		/// Sets the same value the DefaultValue attribute names. XmlSerializer omits Wiederkehrzeit
		/// from the XML when it equals 0.5, so on reading this constructor is what supplies it.
		/// </summary>
		public WiederkehrzeitSpaltenBeschreibung()
		{
			Wiederkehrzeit = 0.5;
		}

		[DefaultValue(0.5)]
		public double Wiederkehrzeit { get; set; }

		/// <summary>
		/// Stored as a plain int so it serializes as a number; the Gruppe property converts it to
		/// the enumeration on every read.
		/// </summary>
		public int GruppenId { get; set; }

		private static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					serializer = new XmlSerializer(typeof(WiederkehrzeitSpaltenBeschreibung));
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

		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out WiederkehrzeitSpaltenBeschreibung obj, out Exception exception)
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

		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out WiederkehrzeitSpaltenBeschreibung obj)
		{
			Exception exception = null;
			return Deserialize(xml, out obj, out exception);
		}

		public static WiederkehrzeitSpaltenBeschreibung Deserialize(string xml)
		{
			StringReader stringReader = null;
			try
			{
				stringReader = new StringReader(xml);
				return (WiederkehrzeitSpaltenBeschreibung)Serializer.Deserialize(XmlReader.Create(stringReader));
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

		public static bool LoadFromFile(string fileName, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out WiederkehrzeitSpaltenBeschreibung obj, out Exception exception)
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

		public static bool LoadFromFile(string fileName, out WiederkehrzeitSpaltenBeschreibung obj)
		{
			Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}

		public static WiederkehrzeitSpaltenBeschreibung LoadFromFile(string fileName)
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

		public bool HasWiederkehrzeit(double wiederkehrzeit)
		{
			// Compares with a tolerance instead of ==, so 0.5 matches 0.5004 but not 0.502; values
			// read from XML text or computed need not be bit-identical.
			return Math.Abs(Wiederkehrzeit - wiederkehrzeit) < 0.001;
		}

		public Gruppe Gruppe
		{
			get
			{
				return EnumConversion.GetEnumeration<Gruppe>(GruppenId);
			}
		}

		public override Type ColumnType
		{
			get
			{
				// Height and intensity columns hold doubles and description columns hold strings;
				// any other group also falls back to double.
				var result = typeof(double);
				switch (Gruppe)
				{
					case Gruppe.Hoehe:
                    case Gruppe.Spende:
						result = typeof(double);
						break;
					case Gruppe.Beschreibung:
						result = typeof(string);
						break;
				}
				return result;
			}
		}

		public override String ColumnName
		{
			get
			{
				// Delegates to RegenwerteTabelle.GetColumnName with group and return period, so
				// two descriptions with the same pair produce the same column name.
				return RegenwerteTabelle.GetColumnName(Gruppe, Wiederkehrzeit);
			}
		}

		public override string Header
		{
			get
			{
				// Joins the group's description (second argument true) and the abbreviation of the
				// return period with one space.
				return EnumConversion.GetGruppenBeschreibung(Gruppe, true) + " " + Wiederkehrzeiten.GetAbkuerzung(Wiederkehrzeit);
			}
		}

		public override string Format
		{
			get
			{
				switch (Gruppe)
				{
					case Gruppe.Hoehe:
                    case Gruppe.Spende:
						// One decimal place for the numeric groups, so 23.46 shows as 23.5; other
						// groups use the base format.
						return "{0:0.0}";
				}
				return base.Format;
			}
		}

		public override string CellStyle
		{
			get
			{
				switch (Gruppe)
				{
					case Gruppe.Hoehe:
						// Each group gets its own style key; groups outside the three cases get
						// the base style.
						return "HoeheStyle";
					case Gruppe.Spende:
						return "SpendeStyle";
					case Gruppe.Beschreibung:
						return "BeschreibungStyle";
				}
				return base.CellStyle;
			}
		}

		public override string HeaderStyle
		{
			get
			{
				switch (Gruppe)
				{
					case Gruppe.Hoehe:
						return "HoeheHeaderStyle";
					case Gruppe.Spende:
						return "SpendeHeaderStyle";
					case Gruppe.Beschreibung:
						return "BeschreibungHeaderStyle";
				}
				return base.HeaderStyle;
			}
		}

		public override int Width
		{
			get
			{
				switch (Gruppe)
				{
					// Numeric columns are 10 wide, every other group 16.
					case Gruppe.Hoehe:
					case Gruppe.Spende:
						return 10;
					default:
						return 16;
				}
			}
		}
	}
}
