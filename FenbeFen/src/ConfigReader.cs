using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;
using System.Linq;

namespace FenbeFen
{
    class ConfigReader
    {
        #region Members

        private string m_filename;
        private XmlDocument m_XmlDocument;
        private XmlNamespaceManager m_NsManager;

        private String m_NameLizenzdatei;
        private String m_ProgrammBezeichnung;
        private String m_ProgrammVersion;
        private Boolean m_NurEinzelplatz;
        private Boolean m_ResetImmerZulassen;
        private Boolean m_AktivierungZulassen;

        /// <summary>
        /// Public field that also backs the Debugmeldungen property, so it can be changed without
        /// going through the property.
        /// </summary>
        public Boolean m_Debugmeldungen;

        private String m_lizenzURL;

        #endregion Members

        /// <summary>
        /// Leaves every value null or false; only the file-name constructor fills them.
        /// </summary>
        public ConfigReader()
        {
        }

        /// <summary>
        /// Any backslash counts as "already a path": "config.xml" becomes "&lt;assembly
        /// folder&gt;\config.xml", while "sub\config.xml" stays relative to the current directory.
        /// Forward slashes are not recognised.
        /// </summary>
        private static string CompleteFileName(string strFileName)
        {
            if (strFileName.Contains<char>('\\'))
                return strFileName;
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), strFileName);

        }

        /// <param name="filename">Vollstaendiger Name der Konfigurationsdatei</param>
        public ConfigReader(String filename)
        {
            m_filename = CompleteFileName(filename);

            // This must match the xmlns declared in the configuration file; otherwise every
            // SelectSingleNode returns null and the constructor throws.
            string targetNameSpace = "http://www.tempuri.org";
            string prefix = "def";

            /* create XSD schema (determine schemaSet) */
            XmlReaderSettings settings = new XmlReaderSettings();

            // The schema is empty and only carries the namespace mapping; with ValidationType.None
            // the document is not validated against it.
            XmlSchema xs = new XmlSchema();
            xs.SourceUri = targetNameSpace;
            xs.Namespaces.Add(prefix, targetNameSpace);

            settings.Schemas.Add(xs);
            settings.ValidationType = ValidationType.None;

            // The whole file is loaded into m_XmlDocument inside this block, so the reader can be
            // disposed when it ends.
            using (XmlReader xmlTextReader = XmlReader.Create(m_filename, settings))
            {
                m_XmlDocument = new XmlDocument();

                m_NsManager = new XmlNamespaceManager(m_XmlDocument.NameTable);


                /* Add the namespace used in the configuration file to the XmlNamespaceManager. */
                m_NsManager.AddNamespace(prefix, targetNameSpace);

                m_XmlDocument.Schemas.Add(xs);
                /* Load the file. */
                m_XmlDocument.Load(xmlTextReader);
                XmlNode nodeConfig;
                //Konfigurationsknoten lesen
                nodeConfig = m_XmlDocument.SelectSingleNode("/def:configuration/def:FenbeFen", m_NsManager);
                if (nodeConfig == null)
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                XmlNode requiredNode;

                //Programmbezeichnung
                requiredNode = nodeConfig.SelectSingleNode("./def:Programmbezeichnung", m_NsManager);
                if (requiredNode != null)
                {
                    ProgrammBezeichnung = requiredNode.InnerText;
                }
                else
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                //NameLizenzdatei
                requiredNode = nodeConfig.SelectSingleNode("./def:NameLizenzdatei", m_NsManager);
                if (requiredNode != null)
                {
                    NameLizenzdatei = requiredNode.InnerText;
                }
                else
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                //ProgrammVersion
                requiredNode = nodeConfig.SelectSingleNode("./def:ProgrammVersion", m_NsManager);
                if (requiredNode != null)
                {
                    ProgrammVersion = requiredNode.InnerText;
                }
                else
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                //NurEinzelplatz
                requiredNode = nodeConfig.SelectSingleNode("./def:NurEinzelplatz", m_NsManager);
                if (requiredNode != null)
                {
                    // Boolean.Parse accepts only "true" or "false", in any letter case and with
                    // surrounding whitespace; "1" or "yes" throws FormatException out of the
                    // constructor.
                    NurEinzelplatz = Boolean.Parse(requiredNode.InnerText);
                }
                else
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                //ResetImmerZulassen
                requiredNode = nodeConfig.SelectSingleNode("./def:ResetImmerZulassen", m_NsManager);
                if (requiredNode != null)
                {
                    ResetImmerZulassen = Boolean.Parse(requiredNode.InnerText);
                }
                else
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                //AktivierungZulassen
                requiredNode = nodeConfig.SelectSingleNode("./def:AktivierungZulassen", m_NsManager);
                if (requiredNode != null)
                {
                    AktivierungZulassen = Boolean.Parse(requiredNode.InnerText);
                }
                else
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                //Debugmeldungen
                requiredNode = nodeConfig.SelectSingleNode("./def:Debugmeldungen", m_NsManager);
                if (requiredNode != null)
                {
                    Debugmeldungen = Boolean.Parse(requiredNode.InnerText);
                }
                else
                {
                    throw new Exception("Configuration file incomplete please reinstall program");
                }

                //Lizenz-URL
                requiredNode = nodeConfig.SelectSingleNode("./def:LizenzURL", m_NsManager);
                if (requiredNode != null)
                {
                    LizenzURL = requiredNode.InnerText;
                }
                else
                {
                    LizenzURL = Properties.Settings.Default.LizenzURL;
                }


            }
        }

        
        #region Properties
        public String NameLizenzdatei
        {
            get
            {
                return m_NameLizenzdatei;
            }
            set
            {
                m_NameLizenzdatei = value;
            }
        }
        public String ProgrammBezeichnung
        {
            get
            {
                return m_ProgrammBezeichnung;
            }
            set
            {
                m_ProgrammBezeichnung = value;
            }
        }
        public String ProgrammVersion
        {
            get
            {
                return m_ProgrammVersion;
            }
            set
            {
                m_ProgrammVersion = value;
            }
        }
        public Boolean NurEinzelplatz
        {
            get
            {
                return m_NurEinzelplatz;
            }
            set
            {
                m_NurEinzelplatz = value;
            }
        }
        public Boolean ResetImmerZulassen
        {
            get
            {
                return m_ResetImmerZulassen;
            }
            set
            {
                m_ResetImmerZulassen = value;
            }
        }
        public Boolean AktivierungZulassen
        {
            get
            {
                return m_AktivierungZulassen;
            }
            set
            {
                m_AktivierungZulassen = value;
            }
        }
        public Boolean Debugmeldungen
        {
            get
            {
                return m_Debugmeldungen;
            }
            set
            {
                m_Debugmeldungen = value;
            }
        }
        public string LizenzURL
        {
            get { return m_lizenzURL; }
            set { m_lizenzURL = value; }
        }



        #endregion Properties


    }
}
