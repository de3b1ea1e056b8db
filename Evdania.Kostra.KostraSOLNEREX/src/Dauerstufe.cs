/*
 * Holds one duration step (Wert) of a rain table and moves it to and from XML text or files with
 * the .NET XmlSerializer. All conversion paths share one lazily built serializer. The file methods
 * build on Serialize and Deserialize. The bool-returning overloads wrap the throwing ones,
 * catching any exception and handing it back through an out parameter instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace Evdania.Kostra.KostraSOLNEREX
{
	public class Dauerstufe
	{
		/// <summary>
		/// Shared by every instance and built on first use by the Serializer property, so the type
		/// mapping is created once and reused for all later calls.
		/// </summary>
		private static XmlSerializer serializer;

		public double Wert { get; set; }

		private static XmlSerializer Serializer
		{
			get
			{
				if (serializer == null)
				{
					serializer = new XmlSerializer(typeof(Dauerstufe));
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
				// The serializer leaves the stream position at the end, so it is moved back to the
				// start; without this step ReadToEnd would read nothing.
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

		/// <summary>
		/// Never throws. On any failure obj stays null, exception holds the cause and the result is
		/// false; on success exception is null.
		/// </summary>
		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Dauerstufe obj, out Exception exception)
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

		/// <summary>
		/// Same as the three-argument form but drops the exception, so a caller only learns true or
		/// false.
		/// </summary>
		public static bool Deserialize(string xml, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Dauerstufe obj)
		{
			Exception exception = null;
			return Deserialize(xml, out obj, out exception);
		}

		public static Dauerstufe Deserialize(string xml)
		{
			StringReader stringReader = null;
			try
			{
				stringReader = new StringReader(xml);
				// Throws InvalidOperationException when the text is not well-formed or does not
				// match the serializer's root element; the catching overloads turn that into
				// false.
				return (Dauerstufe)Serializer.Deserialize(XmlReader.Create(stringReader));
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

		/// <summary>
		/// CreateText creates the file or overwrites an existing one, and WriteLine appends a line
		/// break after the XML; errors such as a missing folder propagate to the caller.
		/// </summary>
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

		public static bool LoadFromFile(string fileName, [SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")] out Dauerstufe obj, out Exception exception)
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

		public static bool LoadFromFile(string fileName, out Dauerstufe obj)
		{
			Exception exception = null;
			return LoadFromFile(fileName, out obj, out exception);
		}

		/// <summary>
		/// FileMode.Open requires the file to exist, otherwise FileNotFoundException is thrown. The
		/// whole text is read first and only then parsed by Deserialize.
		/// </summary>
		public static Dauerstufe LoadFromFile(string fileName)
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
		/// Formats Wert with the current culture, so 7.5 appears as 7,5 under a German culture.
		/// </summary>
		public override string ToString()
		{
			return Wert.ToString();
		}
	}
}
