/*
 * Holds the collection of table layouts that is saved to and loaded from one XML document, with
 * the same serialization helpers as a single layout. CreateDefaults fills it with two built-in
 * layouts, each with the default durations and with both heights and intensities. The layouts
 * stored in the application settings follow after them. GetSchema and GetSchemaNames then let
 * callers list and pick layouts by name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System;
using Evdania.Kostra.KostraSOLNEREX.Properties;
using KostraSOLNEREX.Data;
using log4net;

namespace Evdania.Kostra.KostraSOLNEREX
{
	public class Tabellenschemata
	{
		private static XmlSerializer serializer;

		public Tabellenschemata()
		{
			Tabellenschema = new List<Tabellenschema>();
		}
        public List<Tabellenschema> Tabellenschema { get; set; }

		private static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					serializer = new XmlSerializer(typeof(Tabellenschemata));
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

		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Tabellenschemata obj, out Exception exception)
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

		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Tabellenschemata obj)
		{
			Exception exception = null;
			return Deserialize(xml, out obj, out exception);
		}

		public static Tabellenschemata Deserialize(string xml)
		{
			StringReader stringReader = null;
			try
			{
				stringReader = new StringReader(xml);
				return (Tabellenschemata)Serializer.Deserialize(XmlReader.Create(stringReader));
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

		public static bool LoadFromFile(string fileName, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Tabellenschemata obj, out Exception exception)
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

		public static bool LoadFromFile(string fileName, out Tabellenschemata obj)
		{
			Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}

		public static Tabellenschemata LoadFromFile(string fileName)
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
        /// Static, so XmlSerializer does not write them; they only name the built-in layouts.
        /// </summary>
        public static string SCHEMA31_NAME = "Standard 3.1";
        public static string SCHEMA32_NAME = "Standard 3.2";

        /// <summary>
        /// Appends to the existing list without clearing it, so calling it twice, or after loading
        /// from XML, repeats the built-in layouts.
        /// </summary>
        public void CreateDefaults()
        {
            // The object initializer sets the flags before AddWiederkehrzeiten runs; flags set
            // afterwards would not create columns until the columns are rebuilt.
            Tabellenschema ts31 = new Tabellenschema() { Name = SCHEMA31_NAME, _zeigeHN = true, _zeigeRN = true };
            ts31.AddDauerstufen(DauerstufenManager.DefaultStufen);
            ts31.AddWiederkehrzeiten(Wiederkehrzeiten.WiederkehrzeitenNachKOS31);
            Tabellenschema.Add(ts31);

            Tabellenschema ts32 = new Tabellenschema() { Name = SCHEMA32_NAME, _zeigeHN = true, _zeigeRN = true };
            ts32.AddDauerstufen(DauerstufenManager.DefaultStufen);
            ts32.AddWiederkehrzeiten(Wiederkehrzeiten.StandardWiederkehrzeiten);
            Tabellenschema.Add(ts32);

            // Layouts from the settings come after the built-ins, so they also follow them in
            // GetSchemaNames.
            foreach (Tabellenschema tabellenschema in Settings.Default.Schemata)
            {
                Tabellenschema.Add(tabellenschema);
            }
        }

        public List<Tabellenschema> GetSchemas()
        {
            // Returns the live list, not a copy; adding or removing through it changes this
            // collection.
            return Tabellenschema;
        }

        public List<string> GetSchemaNames()
        {
            // Names come in list order, with duplicates included.
            return (from schema in Tabellenschema select schema.Name).ToList<string>();
        }

        public Tabellenschema GetSchema(string name)
        {
            // Exact, case-sensitive match. The first match wins, and null means no layout has that
            // name. Because the built-ins are added first, a settings layout named "Standard 3.1"
            // is never returned here.
            return (from s in Tabellenschema where s.Name == name select s).FirstOrDefault();
        }
	}
}
