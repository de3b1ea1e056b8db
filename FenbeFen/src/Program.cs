/*
 * Starts the licence wizard and returns its exit code. It first picks the UI culture and help
 * file, from the first *.helng file in the startup folder and then from a third argument. Next it
 * requires the executable's .config file and builds the shared state in static fields
 * (CheckStatus, Lizenz, ConfigReader) before running FrmMain. The first argument is the licence
 * key and the second a config file path; without the second, ConfigReader is filled from Settings.
 * Main returns 11 when a config file is missing and retCode otherwise.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace FenbeFen
{
	internal static class Program
	{
		/// <summary>
		/// Returned by Main after the form closes or after a caught exception; it is internal, so
		/// other classes of the assembly can set it.
		/// </summary>
		internal static int retCode = -1;

		internal static CheckStatus State = null;

		internal static Lizenz Lizenz = null;

		internal static ConfigReader configreader;

		/// <summary>
		/// True only when started without arguments; the key is then the literal "Invalid".
		/// </summary>
		internal static bool StandAlone = false;

		internal static List<string> DebugMeldungen = new List<string>();

		[STAThread]
		private static int Main(string[] args)
		{
			try
			{
				string[] files = Directory.GetFiles(Application.StartupPath, "*.helng");
				// With no language file the thread keeps the system's UI culture.
				string sprachdatei = ((files.Length != 0) ? files[0] : string.Empty);
				DebugMeldungen.Add("Parameter : " + args.Length);
				if (!string.IsNullOrEmpty(sprachdatei))
				{
					string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(sprachdatei);
					// Only the file name selects the culture: "EN-US.helng" gives "en",
					// "zh-CHN.helng" gives "zh-CN", and any other name such as "fr.helng" gives
					// "de".
					if (string.Compare(fileNameWithoutExtension, "en-en", ignoreCase: true) == 0 || string.Compare(fileNameWithoutExtension, "en-us", ignoreCase: true) == 0)
					{
						Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
					}
					else if (string.Compare(fileNameWithoutExtension, "zh-CHN", ignoreCase: true) == 0)
					{
						Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
					}
					else if (string.Compare(fileNameWithoutExtension, "pl-pl", ignoreCase: true) == 0 || string.Compare(fileNameWithoutExtension, "pl", ignoreCase: true) == 0)
					{
						Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-pl");
					}
					else
					{
						Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
					}
				}
				Help.HelpFile = global::FenbeFen.Properties.Settings.Default.HelpFile;
				// The third argument overrides the culture chosen from the language file. An
				// unknown culture name makes new CultureInfo throw, which the catch below shows as
				// a message.
				if (args.Length > 2)
				{
					DebugMeldungen.Add("Sprache per CLI : " + args[2]);
					Help.HelpFile = Help.GenLocalizedFilename(global::FenbeFen.Properties.Settings.Default.HelpFile, args[2]);
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[2]);
				}
				Application.ThreadException += Application_ThreadException;
				Application.EnableVisualStyles();
				// Must run before any window is created, so it comes before FrmMain is
				// constructed.
				Application.SetCompatibleTextRenderingDefault(defaultValue: false);
				FileInfo fileInfo = new FileInfo(Application.ExecutablePath + ".config");
				if (!fileInfo.Exists)
				{
					MessageBox.Show(string.Format(global::FenbeFen.Properties.Resources.ConfigExistiertNicht, fileInfo.FullName), global::FenbeFen.Properties.Resources.UeberschriftMeldungen, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return 11;
				}
				State = new CheckStatus();
				Lizenz = new Lizenz();
				if (args.Length != 0)
				{
					Lizenz.SetKey(args[0]);
					DebugMeldungen.Add("Aufruf mit Argument: " + args[0]);
				}
				else
				{
					StandAlone = true;
					DebugMeldungen.Add("Aufruf ohne Argumente");
					Lizenz.SetKey("Invalid");
				}
				if (args.Length > 1)
				{
					// A missing config file given as argument also returns 11, but without a
					// message.
					if (!File.Exists(args[1]))
					{
						return 11;
					}
					configreader = new ConfigReader(args[1]);
				}
				else
				{
					// Each setting is copied field by field, so a new setting needs its own line
					// here.
					configreader = new ConfigReader();
					configreader.NameLizenzdatei = global::FenbeFen.Properties.Settings.Default.NameLizenzdatei;
					configreader.ProgrammBezeichnung = global::FenbeFen.Properties.Settings.Default.Programmbezeichnung;
					configreader.ProgrammVersion = global::FenbeFen.Properties.Settings.Default.ProgrammVersion;
					configreader.NurEinzelplatz = global::FenbeFen.Properties.Settings.Default.NurEinzelplatz;
					configreader.ResetImmerZulassen = global::FenbeFen.Properties.Settings.Default.ResetImmerZulassen;
					configreader.AktivierungZulassen = global::FenbeFen.Properties.Settings.Default.AktivierungZulassen;
					configreader.Debugmeldungen = global::FenbeFen.Properties.Settings.Default.Debugmeldungen;
					configreader.LizenzURL = global::FenbeFen.Properties.Settings.Default.LizenzURL;
				}
				Application.Run(new FrmMain());
				DebugMeldungSchreiben();
			}
			catch (Exception ex)
			{
				// Start-up errors are only shown; Main then returns retCode, which is -1 unless
				// something else set it.
				MessageBox.Show(ex.Message, global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
			}
			return retCode;
		}

		private static void DebugMeldungSchreiben()
		{
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			MessageBox.Show(e.Exception.Message, global::FenbeFen.Properties.Resources.UeberschriftMeldungen);
			// Appends to Logging.txt in the per-user application data folder and creates the file
			// if needed. Each entry is a blank line, a timestamp, the message and the stack trace.
			using (StreamWriter streamWriter = new StreamWriter(Application.UserAppDataPath + "\\Logging.txt", append: true))
			{
				streamWriter.WriteLine();
				streamWriter.WriteLine(DateTime.Now.ToString());
				streamWriter.WriteLine(e.Exception.Message);
				streamWriter.WriteLine(e.Exception.StackTrace);
			}
		}
	}
}
