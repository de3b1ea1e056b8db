/*
 * Works out where this program's license file lives and what state it is in, and moves license
 * files around when the user switches between a local and a network license. Refresh builds the
 * per-program folder under the common application data folder. It reads the optional "liclocation"
 * file, whose first line points to a network license, and checks for a "lizenzanforderung" marker
 * file. It then checks the license with Lizenz.CheckLizenzstatus and stores one EStatus value. The
 * other methods create or delete those marker files and copy between the license file, its ".demo"
 * backup and an ".old" copy; most return an empty string on success or a formatted resource
 * message. They rely on m_Lizenzpfad and m_Lizenzdatei having been set first by Refresh or the
 * property setters, and several build paths from Program.State.Lizenzpfad instead.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;


namespace FenbeFen
{
    public class CheckStatus
    {
        /// <summary>
        /// Result of the last Refresh, WriteLicLocation or direct assignment of Status; Refresh
        /// sets exactly one value on every path through it.
        /// </summary>
        public enum EStatus
        {
            LizenzFehlerhaft,
            LicLocationFehlerhaft,
            DemoLizenz,
            NetzLizenzAngefordert,
            EinzelLizenzAngefordert,
            NetzLizenzvorhanden,
            EinzelLizenzVorhanden,
            SystemdatumManipuliert,
            NurZuruecksetzen
        }
	    /// <summary>
	    /// Folder path that ends in a backslash; marker file names such as "liclocation" are
	    /// appended to it without a separator.
	    /// </summary>
	    private String m_Lizenzpfad;
        private EStatus m_Status;
        private String m_ErrorMessage;
        /// <summary>
        /// Full path of the license file in use: the first line of liclocation for a network
        /// license, otherwise m_Lizenzpfad plus NameLizenzdatei.
        /// </summary>
        private String m_Lizenzdatei;
        private String m_LizenzdateiDemo;
        private String m_NameLizenzdatei;
        private String m_ProgrammBezeichnung;
        private String m_ProgrammVersion;
		
		/// <summary>
		/// Info level 1 asks WNetGetUniversalName for a UNIVERSAL_NAME_INFO structure;
		/// ERROR_MORE_DATA is the Win32 code the size-probing first call is expected to return.
		/// </summary>
		private const Int32 UNIVERSAL_NAME_INFO_LEVEL = 1;
        private const Int32 REMOTE_NAME_INFO_LEVEL = 2;
        private const Int32 ERROR_MORE_DATA = 234;
        private const Int32 NOERROR = 0;
		[DllImport("mpr.dll", EntryPoint = "WNetGetUniversalName")]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern Int32 WNetGetUniversalName
            (String lpLocalPath
            , [MarshalAs(UnmanagedType.U4)] Int32 dwInfoLevel
            , IntPtr lpBuffer
            , [MarshalAs(UnmanagedType.U4)] ref Int32 lpBufferSize
            );

	    public CheckStatus() {
            
	    }
        /// <summary>
        /// Lizenzpfad = ${Common AppData Folder}/Evdania/${Programmbezeichnung}/${Versionsnummer}/
        /// </summary>
        public String Lizenzpfad {
		    get { 
			    return m_Lizenzpfad;
		    }
		    set { 
			    m_Lizenzpfad = value;
		    }
	    }
        public EStatus Status {
            get
            {
	            return m_Status;
            }
            set 
            { 
	            m_Status = value;
            }
        }
	    public String ErrorMessage {
		    get { 
			    return m_ErrorMessage;
		    }
		    set { 
			    m_ErrorMessage = value;
		    }
	    }
	    public String Lizenzdatei {
		    get { 
			    return m_Lizenzdatei;
		    }
		    set { 
			    m_Lizenzdatei = value;
		    }
	    }
	    public String LizenzdateiDemo {
		    get { 
			    return m_LizenzdateiDemo;
		    }
		    set { 
			    m_LizenzdateiDemo = value;
		    }
	    }
	    public String NameLizenzdatei {
		    get { 
			    return m_NameLizenzdatei;
		    }
		    set { 
			    m_NameLizenzdatei = value;
		    }
	    }
	    public String ProgrammBezeichnung {
		    get { 
			    return m_ProgrammBezeichnung;
		    }
		    set { 
			    m_ProgrammBezeichnung = value;
		    }
	    }
	    public String ProgrammVersion {
		    get { 
			    return m_ProgrammVersion;
		    }
		    set { 
			    m_ProgrammVersion = value;
		    }
	    }

        /// <summary>
        /// Switches to a network license by storing its full path as the only line of liclocation,
        /// and sets NetzLizenzAngefordert when anforderung is true. It then makes sure a ".demo"
        /// copy of the local license exists. If none can be made, it undoes the switch through
        /// DeleteLicLocation and returns the message. A missing network license file is seeded from
        /// the demo copy, and the local license is saved as ".old".
        /// </summary>
        public String WriteLicLocation(String lizenzdatei, bool anforderung)
        {
            String name;
            String demoDatei;
            String licDateiFilepath;

            //Schreiben der liclocation festlegt wo die Netzwerklizenz zu finden ist.
            name = m_Lizenzpfad + "liclocation";
            m_Lizenzdatei = lizenzdatei;
            using (StreamWriter writer = new StreamWriter(name))
            {
                writer.WriteLine(lizenzdatei);
                if (anforderung)
                {
                    m_Status = EStatus.NetzLizenzAngefordert;
                }
            }

            licDateiFilepath = Program.State.Lizenzpfad + NameLizenzdatei;
            demoDatei = licDateiFilepath + ".demo";
            // The demo copy is taken only once; later calls never overwrite it. For example,
            // "...\lic.dat" yields "...\lic.dat.demo".
            if (File.Exists(licDateiFilepath) && !File.Exists(demoDatei))
            {
               File.Copy(licDateiFilepath, demoDatei);
            }

            // With no local license and no demo copy there is nothing to fall back on, so the
            // liclocation just written is removed again.
            if (! File.Exists(demoDatei))
            {
                DeleteLicLocation();
                return String.Format(Properties.Resources.DemolizenzVerschwunden, demoDatei);
            }
            // Copies without overwrite and only when the target is missing, so an existing network
            // license is kept.
            if (!File.Exists(lizenzdatei))
                File.Copy(demoDatei, lizenzdatei);
            if (File.Exists(licDateiFilepath))
                File.Copy(licDateiFilepath, licDateiFilepath + ".old", true);
            return "";
        }

        /// <summary>
        /// Returns to a local license by deleting liclocation and pointing m_Lizenzdatei back at
        /// m_Lizenzpfad plus NameLizenzdatei. If that file is missing it is restored from the
        /// ".demo" copy. If the copy is also gone, the resource message is returned and
        /// m_Lizenzdatei points at a file that does not exist.
        /// </summary>
        public String DeleteLicLocation()
        {
            String name;
            String demoDatei;
            
            name = m_Lizenzpfad + "liclocation";
            if (File.Exists(name))
            {
                File.Delete(name);
            }
            m_Lizenzdatei = m_Lizenzpfad + NameLizenzdatei;

            if (!File.Exists(m_Lizenzdatei))
            {
                demoDatei = Program.State.Lizenzpfad + NameLizenzdatei + ".demo";
                if (!File.Exists(demoDatei))
                {
                    return String.Format(Properties.Resources.DemolizenzVerschwunden, demoDatei);
                }
                File.Copy(demoDatei, m_Lizenzdatei);
            }
            return "";
        }
        /// <summary>
        /// Overwrites whatever m_Lizenzdatei currently points at, which may be a network file, with
        /// the ".demo" copy. A missing demo copy returns the resource message, and a failed copy
        /// returns the exception's message instead of throwing.
        /// </summary>
        public String ResetLizenzdatei()
        {
            String name;
            String message;

            //Lizenzdatei muss in jedem Fall zurueckgesetzt werden
            name = Program.State.Lizenzpfad + NameLizenzdatei + ".demo";
            if (!File.Exists(name)) {
                return String.Format(Properties.Resources.DemolizenzVerschwunden, name);
            }
            try
            {
                File.Copy(name, m_Lizenzdatei, true);
            }
            catch (Exception e)
            {
                message = e.Message;
                return message;
            }
            return "";
        }

        /// <summary>
        /// Creates an empty marker file, or truncates an existing one; Refresh looks only at
        /// whether the file exists.
        /// </summary>
        public void WriteAnforderung()
        {
            
            using (StreamWriter writer = File.CreateText(m_Lizenzpfad + "lizenzanforderung"))
            {
            }
        }

        public void ClearAnforderung()
        {
            String name;

            name = m_Lizenzpfad + "lizenzanforderung";
            if (File.Exists(name))
            {
                File.Delete(name);
            }
        }

        /// <summary>
        /// Saves the current license as ".old", copies the given file over it and then validates
        /// it. On an invalid code the copied file stays in place and the CodeUngueltig message is
        /// returned. Exceptions from the copies are not caught.
        /// </summary>
        public String LizenzdateiVerwenden(String lizenzdatei)
        {
            if (File.Exists(m_Lizenzdatei))
            {
                File.Copy(m_Lizenzdatei, m_Lizenzdatei + ".old", true);
            }
            File.Copy(lizenzdatei, m_Lizenzdatei, true);

            Lizenz lz = new Lizenz();
            LizenzStatus lizenzstatus = lz.CheckLizenzstatus(m_Lizenzdatei);
            if (!lizenzstatus.CodeOk)
            {
                return String.Format(Properties.Resources.CodeUngueltig, m_Lizenzdatei);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the directory part of the path stored in liclocation, or an empty string when
        /// the file is missing or its first line is empty. For example, "\\srv\share\lic.dat" gives
        /// "\\srv\share".
        /// </summary>
        public String ReadNetzwerkDirectory() {
	        String text;
            String pfad;
            String zeile;

            text = m_Lizenzpfad + "liclocation";
            pfad = "";
            if (File.Exists(text))
            {
                using (StreamReader sr = new StreamReader(text))
                {
                    zeile = sr.ReadLine();
                    if ((zeile == null) || (zeile.Length == 0))
                    {
                        return pfad;
                    }
                    FileInfo fileInfo = new FileInfo(zeile);
                    pfad = fileInfo.DirectoryName;
                }
            }
	        return pfad;
        }
        public Boolean ExistLicLocation() {
	        string dateiName;

            dateiName = m_Lizenzpfad + "liclocation";
            return File.Exists(dateiName);
        }
        /// <summary>
        /// Aktuellen Status holen
        /// </summary>
        public void Refresh() {
    	    Lizenz lz = new Lizenz();
            bool netzwerklizenz = false;

	        m_ErrorMessage = "";

            // For example, ProgrammBezeichnung "X" and ProgrammVersion "2" give
            // "<CommonAppData>\Evdania\X\2\"; the trailing backslash is needed by every path built
            // from it.
            m_Lizenzpfad = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evdania\\" + ProgrammBezeichnung + "\\" + ProgrammVersion + "\\";
            // Der Assistent legt hier Lizenznummer, Anforderung und liclocation ab.
            Directory.CreateDirectory(m_Lizenzpfad);
            //Check liclocation Datei fuer Netzwerk Lizenz
            String name;
            name = m_Lizenzpfad + "liclocation";
            //Bestimmung m_lizenzdatei 
            if (File.Exists(name))
            {
                netzwerklizenz = true;
                m_Lizenzdatei = "";
                using (StreamReader sr = new StreamReader(name))
                {
                    m_Lizenzdatei = sr.ReadLine();
                    if ((m_Lizenzdatei == null) || (m_Lizenzdatei.Length == 0))
                    {
                        m_Status = EStatus.LicLocationFehlerhaft;
                        return;
                    }
                }
            }
            else
            {
                m_Lizenzdatei = m_Lizenzpfad + NameLizenzdatei;
            }

            //Check Lizenzanforderung
		    name = m_Lizenzpfad + "lizenzanforderung";
            // A pending request takes precedence, so the license file is not validated while a
            // request marker exists.
            if (File.Exists(name))
            {
                if (netzwerklizenz)
                {
                    m_Status = EStatus.NetzLizenzAngefordert;
                }
                else
                {
                    m_Status = EStatus.EinzelLizenzAngefordert;
                }
            }
            else {
                if (File.Exists(m_Lizenzdatei))
                {
                    if (netzwerklizenz)
                    {
                        m_Status = EStatus.NetzLizenzvorhanden;
                    }
                    else
                    {
                        m_Status = EStatus.EinzelLizenzVorhanden;
                    }
                    //sicher ist sicher
                    LizenzStatus lizenzstatus = lz.CheckLizenzstatus(m_Lizenzdatei);
                    if (!lizenzstatus.CodeOk)
                    {
                        m_Status = EStatus.LizenzFehlerhaft;
                        return;
                    }
                    // Demo is checked only after the code has passed, so an invalid demo file
                    // reports LizenzFehlerhaft.
                    if (lizenzstatus.Demo)
                    {
                        m_Status = EStatus.DemoLizenz;
                        return;
                    }
                }
                else {
                    m_Status = EStatus.LizenzFehlerhaft;
                }
            }
        }

        /// <summary>
        /// Universal Name 
        /// </summary>
        /// <param name="localPath">D:\tmp\test.txt</param>
        /// <returns>\\fileserver.example\admin_share\tmp\test.txt</returns>
        internal static String GetUniversalName(string localPath, bool isDirectory)
        {
            string r = null;
            IntPtr pinfobuff = IntPtr.Zero;

            var regExp = new Regex(@"^\\\\.+\\");
            if (regExp.IsMatch(localPath))
            {
                if ((isDirectory && Directory.Exists(localPath))
                || (!isDirectory && File.Exists(localPath)))
                {
                    return localPath;
                }
            }

            try
            {
                Int32 buffersize = 0;

                // first WNetGetUniversalName to get the buffer size
                Int32 nRet = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, (IntPtr)IntPtr.Size, ref buffersize);
                //error check
                if (nRet != ERROR_MORE_DATA)
                    throw new System.ComponentModel.Win32Exception(nRet);

                // second call to WNetGetUniversalName to get the actual UNC path
                pinfobuff = Marshal.AllocCoTaskMem((Int32)buffersize);
                nRet = WNetGetUniversalName(localPath, UNIVERSAL_NAME_INFO_LEVEL, pinfobuff, ref buffersize);
                //error check
                if (nRet != NOERROR)
                    throw new System.ComponentModel.Win32Exception(nRet);

                //get the UNC path from returned structure
                r = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(new IntPtr(pinfobuff.ToInt64() + IntPtr.Size));

            }
            finally
            {
                // free the allocated buffer
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(pinfobuff);
            }

            return r;
        }

    }
}
