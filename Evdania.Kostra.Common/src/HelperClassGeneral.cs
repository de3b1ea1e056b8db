using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using System.Globalization;
using System.Windows.Threading;
using System.IO;
using System.Diagnostics;
using System.Windows.Interop;


namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Allgemeine Hilfsfunktionen
    /// </summary>
    public class HelperClassGeneral
    {
        /// <summary>
        /// Property damit zur Designzeit kein PerformanceCouter aufgerufen wird (Fehelermeldung im control toolkit designer)
        /// </summary>
        public static Boolean IsInDesignMode
        {
            get
            {
                // A freshly created DependencyObject carries only the attached property's default
                // value, so the check needs no element from the visual tree.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }
                return false;
            }
                   }

        /// <summary>
        /// Applikation im Debug Modus
        /// </summary>
        public static bool IsDebug()
        {
            // Get the array of all attributes for the current executing assembly.
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(DebuggableAttribute), true);
            // An assembly without DebuggableAttribute counts as not debug; otherwise only the
            // first attribute found decides, through its JIT tracking flag.
            if (customAttributes == null || customAttributes.Length <= 0) return false;
            DebuggableAttribute debuggableAttribute = (DebuggableAttribute)customAttributes[0];
            if (debuggableAttribute.IsJITTrackingEnabled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static String GetLogFilePath()
        {
            // Only builds the path, e.g. the local application data folder plus "evdania"; the
            // folder is not created here.
            return System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "evdania");
        }

        public static double MeasureString(string candidate, TextBlock textBlock)
        {
            // Width in WPF device-independent units of the text laid out with the TextBlock's font
            // family, style, weight, stretch and size; the brush has no effect on the measured
            // width.
            var formattedText = new FormattedText(
            candidate,
            CultureInfo.CurrentUICulture,
            FlowDirection.LeftToRight,
            new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
            textBlock.FontSize,
            Brushes.Black);
                       
            return formattedText.Width;
        }

        /// <summary>
        /// ermittelt das Programmverzeichnis
        /// </summary>
        public static String StartupPath
        {
            // Folder of the executable that started the process, as Windows Forms reports it.
            get { return System.Windows.Forms.Application.StartupPath; }
        }

        public static string CopyrightInfo
        {
            get { return string.Format("{0} {1}", CompanyName, AssemblyCopyright); }
        }

        public static string CompanyName
        {
            get
            {
                return AssemblyCompany;
            }
        }

        public static string ProductName
        {
            get
            {
                return AssemblyProduct;
            }
        }

        /// <summary>
        /// ermittelte aktuelle Sprache
        /// </summary>
        public static string CurrentLanguage
        {
            // Always the fixed text de-de, whatever the current culture is.
            get
            {
                // global definierte Culture ausgeben
                return "de-de";
            }
        }

        /// <summary>
        /// Version der Assembly
        /// </summary>
        public static Version AssemblyFileVersion
        {
            // Assembly version from the name of this library's assembly, with all four parts.
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// Version der Assembly ohne Revision
        /// </summary>
        public static string AssemblyFileWithoutBuildRev
        {
            get
            {
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                // Drops the revision: version 2.1.5.1234 gives "2.1.5".
                return String.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            }
        }

        /// <summary>
        /// Ermittelt das Copyright und liefert es zurück
        /// </summary>
        public static string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly()
                    .GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // Without the attribute the text is empty; with it, the first instance is used,
                // the same rule as in AssemblyCompany and AssemblyProduct.
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

      /// <summary>
      /// Ermittelt der Firmenname und liefert es zurück
      /// </summary>
        public static string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly()
                    .GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        /// <summary>
        /// Ermittelt das Produkt und liefert es zurück
        /// </summary>
        public static string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly()
                    .GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// Ermittelt das Produkt und liefert es zurück
        /// </summary>
        public static string AssemblyProductText
        {
            get
            {
                // Reads the product of the program that started the process, not of this library;
                // an empty product text counts as missing.
                object[] arrProductName = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false); 
                
                if (arrProductName.Length > 0)
                {
                    AssemblyProductAttribute titleAttribut = (AssemblyProductAttribute)arrProductName[0];
                    if (titleAttribut.Product != "")
                    {
                        return titleAttribut.Product;
                    }
                }
 
                // Fallback: the last segment of this library's CodeBase without its extension,
                // e.g. Evdania.Kostra.Common for Evdania.Kostra.Common.dll.
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }
    }
}
