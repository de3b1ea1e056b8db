/*
 * Evdania.Kostra.KostraSOLNEREX.Properties.Settings: the user settings of the main program (what
 * the designer file of Settings.settings holds), each typed as the code reads and writes it, with
 * the defaults of App.config. ExportPathWithDefault and KOSTRADocumentsFolder are derived folders,
 * ReloadingSettings a flag that is not stored, RestoreDefault resets every setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Evdania.Kostra.Common;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        [UserScopedSetting, DefaultSettingValue("CHM")]
        public EHelptype ArtHilfe { get { return (EHelptype)this["ArtHilfe"]; } set { this["ArtHilfe"] = value; } }

        [UserScopedSetting, DefaultSettingValue("Einseitig")]
        public EKOSTRABerichtTyp Berichtstyp { get { return (EKOSTRABerichtTyp)this["Berichtstyp"]; } set { this["Berichtstyp"] = value; } }

        /// <summary>
        /// Dauerstufe und Wiederkehrzeit der angezeigten KOSTRA-Karte (Ergebnisanzeige).
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("m60")]
        public EDauerstufen Dauer { get { return (EDauerstufen)this["Dauer"]; } set { this["Dauer"] = value; } }

        [UserScopedSetting, DefaultSettingValue("100")]
        public string Widerkehrzeit { get { return (string)this["Widerkehrzeit"]; } set { this["Widerkehrzeit"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ExportPfad { get { return (string)this["ExportPfad"]; } set { this["ExportPfad"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ExportStandardSchema { get { return (bool)this["ExportStandardSchema"]; } set { this["ExportStandardSchema"] = value; } }

        [UserScopedSetting, DefaultSettingValue("KOSTRAAtlas")]
        public EKOSTRABerechnungsverfahren KOSTRABerechnungsverfahren { get { return (EKOSTRABerechnungsverfahren)this["KOSTRABerechnungsverfahren"]; } set { this["KOSTRABerechnungsverfahren"] = value; } }

        [UserScopedSetting, DefaultSettingValue("SOLNEREXVorgaben")]
        public EKOSTRAGrundwertSource KOSTRAGrundwertSource { get { return (EKOSTRAGrundwertSource)this["KOSTRAGrundwertSource"]; } set { this["KOSTRAGrundwertSource"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0.5")]
        public double KlassenFaktor { get { return (double)this["KlassenFaktor"]; } set { this["KlassenFaktor"] = value; } }

        /// <summary>
        /// Die zuletzt gewählten Orte, als Index in Orte.Instance(), der neueste zuerst.
        /// </summary>
        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.Xml), DefaultSettingValue("<ArrayOfInt />")]
        public List<int> LetzteEntityIds { get { return (List<int>)this["LetzteEntityIds"]; } set { this["LetzteEntityIds"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int MainWindState { get { return (int)this["MainWindState"]; } set { this["MainWindState"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int MainWndPosX { get { return (int)this["MainWndPosX"]; } set { this["MainWndPosX"] = value; } }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int MainWndPosY { get { return (int)this["MainWndPosY"]; } set { this["MainWndPosY"] = value; } }

        [UserScopedSetting, DefaultSettingValue("1280")]
        public int MainWndSizeX { get { return (int)this["MainWndSizeX"]; } set { this["MainWndSizeX"] = value; } }

        [UserScopedSetting, DefaultSettingValue("900")]
        public int MainWndSizeY { get { return (int)this["MainWndSizeY"]; } set { this["MainWndSizeY"] = value; } }

        /// <summary>
        /// Rand in Rasterfeldern um das Rasterfeld beim Fokussieren.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int Rand { get { return (int)this["Rand"]; } set { this["Rand"] = value; } }

        /// <summary>
        /// Spalte und Zeile des Rasterfelds, auf dem die Karte startet.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("39")]
        public int Spalte { get { return (int)this["Spalte"]; } set { this["Spalte"] = value; } }

        [UserScopedSetting, DefaultSettingValue("53")]
        public int Zeile { get { return (int)this["Zeile"]; } set { this["Zeile"] = value; } }

        [UserScopedSetting, SettingsSerializeAs(SettingsSerializeAs.Xml), DefaultSettingValue("<ArrayOfTabellenschema />")]
        public List<Tabellenschema> Schemata { get { return (List<Tabellenschema>)this["Schemata"]; } set { this["Schemata"] = value; } }

        /// <summary>
        /// Gesetzt, solange WndSettings die Einstellungen neu lädt; wird nicht gespeichert.
        /// </summary>
        public bool ReloadingSettings { get; set; }

        /// <summary>
        /// Ordner "KOSTRA" in den Dokumenten des Benutzers.
        /// </summary>
        public string KOSTRADocumentsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "KOSTRA"); }
        }

        /// <summary>
        /// Der Exportpfad, falls es ihn gibt, sonst der (angelegte) KOSTRA-Dokumentenordner.
        /// </summary>
        public string ExportPathWithDefault
        {
            get
            {
                if (!string.IsNullOrEmpty(ExportPfad) && Directory.Exists(ExportPfad))
                    return ExportPfad;
                return Directory.CreateDirectory(KOSTRADocumentsFolder).FullName;
            }
        }

        /// <summary>
        /// Setzt alle Einstellungen auf den Auslieferungsstand zurück.
        /// </summary>
        public void RestoreDefault()
        {
            Reset();
        }
    }
}
