/*
 * View model of the main window (Windows/WndMain.xaml). It holds the coordinate, the grid with its
 * selected cell and the chosen place, and creates the map and ribbon view models, which share the
 * coordinate and the grid. Map commands of the ribbon become actions of MapViewModel (AddAction);
 * the dialogs open for the selected cell; the menu handlers start the settings, the licence
 * assistant, help, home pages, documents, the update check, the problem report and the about box.
 * Every dialog takes its rain values from GetZelleRegendaten, i.e. RegenSpendenFactory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Evdania.Kostra.Common;
using Evdania.Kostra.KostraSOLNEREX.Common;
using Evdania.Kostra.KostraSOLNEREX.Properties;
using Evdania.Kostra.KostraSOLNEREX.Windows;
using Evdania.Updater;
using KostraSOLNEREX.Data;

namespace Evdania.Kostra.KostraSOLNEREX.ViewModels
{
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// So viele zuletzt gewählte Orte werden gemerkt.
        /// </summary>
        private const int MaxLetzteOrte = 10;

        private Location m_location;
        private Location m_listboxSelectedOrt;
        private int m_ortsstufe = OrtsStufe.NumberOfStufen - 1;

        public MainWindowViewModel()
        {
            Koordinaten = new KostraKoordinate();
            KostraRaster = new KostraRasterShape();
            MapViewModel = new MapViewModel(Koordinaten) { KostraRaster = KostraRaster };
            RibbonViewModel = new RibbonViewModel(this, Koordinaten, MapViewModel);
            GefundeneOrte = new ObservableCollection<Location>();
            LetzteOrte = new ObservableCollection<Location>(
                Settings.Default.LetzteEntityIds.Where(id => id >= 0 && id < Orte.Instance().Count).Select(id => Orte.Instance()[id]));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region Properties

        public KostraKoordinate Koordinaten { get; private set; }

        public KostraRasterShape KostraRaster { get; private set; }

        public MapViewModel MapViewModel { get; private set; }

        public RibbonViewModel RibbonViewModel { get; private set; }

        /// <summary>
        /// Ergebnis der Orts- bzw. PLZ-Suche (lbSelectedOrte).
        /// </summary>
        public ObservableCollection<Location> GefundeneOrte { get; private set; }

        /// <summary>
        /// Die zuletzt gewählten Orte (lbLetzteOrte), der neueste zuerst.
        /// </summary>
        public ObservableCollection<Location> LetzteOrte { get; private set; }

        /// <summary>
        /// Der gewählte Ort oder das PLZ-Gebiet; null, wenn ein Rasterfeld über Karte oder
        /// Koordinate gewählt wurde. Ein neuer Ort wird in der Karte angesprungen und gemerkt.
        /// </summary>
        public Location Location
        {
            get { return m_location; }
            set
            {
                m_location = value;
                NotifyPropertyChanged("Location");
                NotifyPropertyChanged("Ort");
                if (value == null)
                {
                    return;
                }

                Ort ort = value as Ort;
                if (ort != null)
                {
                    Koordinaten.LCCKoordinate = ort.LCCKoordinate;
                    MerkeOrt(ort);
                }
                MapViewModel.AddAction(MapViewModel.MapControlAction.NewOrt, value);
            }
        }

        /// <summary>
        /// Der gewählte Ort, falls Location ein Ort ist.
        /// </summary>
        public Ort Ort
        {
            get { return m_location as Ort; }
            set { Location = value; }
        }

        public Location ListboxSelectedOrt
        {
            get { return m_listboxSelectedOrt; }
            set
            {
                m_listboxSelectedOrt = value;
                NotifyPropertyChanged("ListboxSelectedOrt");
            }
        }

        /// <summary>
        /// Index der OrtsStufe, bis zu der die Karte Orte zeigt.
        /// </summary>
        public int Ortsstufe
        {
            get { return m_ortsstufe; }
            set
            {
                m_ortsstufe = value;
                NotifyPropertyChanged("Ortsstufe");
                MapViewModel.AddAction(MapViewModel.MapControlAction.ChangeShowOrte, OrtsStufe.Create(value));
            }
        }

        #endregion

        #region Orte

        /// <summary>
        /// Sucht Orte nach dem Namensanfang, oder PLZ-Gebiete, wenn das Muster mit einer Ziffer
        /// beginnt; die gefundenen Orte zeigt auch die Karte.
        /// </summary>
        public void SucheOrte(string muster)
        {
            GefundeneOrte.Clear();
            List<Ort> orte = new List<Ort>();
            if (!string.IsNullOrWhiteSpace(muster))
            {
                muster = muster.Trim();
                if (char.IsDigit(muster[0]))
                {
                    foreach (PLZGebiet gebiet in PLZGebiete.Instance().GetPLZGebiete(muster))
                    {
                        GefundeneOrte.Add(gebiet);
                    }
                }
                else
                {
                    orte = Orte.Instance().GetOrte(muster);
                }
            }
            foreach (Ort ort in orte)
            {
                GefundeneOrte.Add(ort);
            }
            MapViewModel.FinishAdd(orte);
        }

        /// <summary>
        /// Setzt den Ort an die Spitze der letzten Orte und speichert sie (als Index in Orte).
        /// </summary>
        private void MerkeOrt(Ort ort)
        {
            int id = Orte.Instance().IndexOf(ort);
            if (id < 0)
            {
                return;
            }
            List<int> ids = Settings.Default.LetzteEntityIds ?? new List<int>();
            ids.Remove(id);
            ids.Insert(0, id);
            if (ids.Count > MaxLetzteOrte)
            {
                ids.RemoveRange(MaxLetzteOrte, ids.Count - MaxLetzteOrte);
            }
            Settings.Default.LetzteEntityIds = ids;
            Settings.Default.Save();

            LetzteOrte.Remove(ort);
            LetzteOrte.Insert(0, ort);
            while (LetzteOrte.Count > MaxLetzteOrte)
            {
                LetzteOrte.RemoveAt(MaxLetzteOrte);
            }
        }

        #endregion

        #region Regendaten

        public Grunddaten GetGrunddaten(GrundSchluessel schluessel)
        {
            return GrunddatenManager.Instance.GetZelleGrunddaten(schluessel);
        }

        /// <summary>
        /// Regenhöhen und -spenden der Zelle; null für die Dauerstufen bzw. Wiederkehrzeiten gibt
        /// die Standardwerte.
        /// </summary>
        public RegenSpenden GetZelleRegendaten(Grunddaten grunddaten, double[] dauerstufen, double[] wiederkehrzeiten)
        {
            return RegenSpendenFactory.GetRegenSpenden(grunddaten, wiederkehrzeiten, dauerstufen);
        }

        /// <summary>
        /// Schlüssel des gewählten Rasterfelds mit Klassenfaktor und Grundwertquelle der Einstellungen.
        /// </summary>
        private GrundSchluessel GetSchluessel()
        {
            RasterFeldShape rf = KostraRaster.SelectedRasterfeld;
            return new GrundSchluessel(rf.Zeile, rf.Spalte, MultiKlassenFaktor.GlobalFromValue(Settings.Default.KlassenFaktor), Settings.Default.KOSTRAGrundwertSource);
        }

        #endregion

        #region Dialoge

        public bool CanOpenTabellenDialog()
        {
            return KostraRaster.SelectedRasterfeld != null;
        }

        public void OpenTabellenDialog()
        {
            new RegenwerteDialog(GetSchluessel(), Location, this) { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        public bool CanOpenNiederschlagsspendenDin1986Dialog()
        {
            return KostraRaster.SelectedRasterfeld != null;
        }

        public void OpenNiederschlagsspendenDin1986Dialog()
        {
            new NiederschlagsspendenDin1986Dialog(GetSchluessel(), Location, this) { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        public bool CanOpenModelRegenDialog()
        {
            return KostraRaster.SelectedRasterfeld != null;
        }

        public void OpenModelRegenDialog()
        {
            new ModelRegenDialog(this, GetSchluessel(), Location, Koordinaten) { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        public void Beenden()
        {
            // Closing speichert die Fensterposition und gibt die Lizenz zurück
            Application.Current.MainWindow.Close();
        }

        #endregion

        #region Karte

        public void GotoCoordinate()
        {
            Location = null;
            MapViewModel.AddAction(MapViewModel.MapControlAction.NewCoordinate,
                new KeyValuePair<KoordinatenSystem, Point>(KoordinatenSystem.LCC, Koordinaten.LCCKoordinate));
        }

        public void ToggleRaster()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ToggleRaster);
        }

        public void ToggleBreitenLaengengrad()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ToggleLaengenbreitenGrad);
        }

        public bool CanShowKostraRasterKarten()
        {
            return true;
        }

        /// <summary>
        /// "Dauer_Wiederkehrzeit", z. B. "60_100", zeigt die KOSTRA-Karte dieses Paares, "0_0"
        /// blendet sie aus. Ergebnisanzeige und Legende folgen dem gezeigten Paar.
        /// </summary>
        public void ToggleKOSTRARaster(string dauerWkz)
        {
            string[] teile = dauerWkz.Split('_');
            int dauer = int.Parse(teile[0]);
            int wkz = int.Parse(teile[1]);
            if (dauer != 0)
            {
                Settings.Default.Dauer = (EDauerstufen)dauer;
                Settings.Default.Widerkehrzeit = wkz.ToString();
                MapViewModel.Dauerstufe = dauer;
                MapViewModel.Wiederkehrzeit = wkz;
                KostraRaster.KartenLegende = KOSTRAKlassen.GetColorIntervals(dauer, wkz);
            }
            MapViewModel.AddAction(MapViewModel.MapControlAction.ToggleKostraRaster, new { Dauer = dauer, WKZ = wkz, Model = this });
        }

        /// <summary>
        /// Der Name des Kartenthemas, z. B. "Kreisgrenzen".
        /// </summary>
        public void ToggleKOSTRAKartenthema(string thema)
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ToggleKartenthema, new { Karte = thema });
        }

        /// <summary>
        /// Der Name eines Bundesland-Wertes, z. B. "Bayern".
        /// </summary>
        public void KOSTRABULAZoom(string bundesland)
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ZoomFitBULA, new { Bundesland = bundesland });
        }

        public bool CanZoomToFit() => true;

        public void ZoomToFit()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ZoomFit);
        }

        public bool CanZoomIn() => true;

        public void ZoomIn()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ZoomIn);
        }

        public bool CanZoomOut() => true;

        public void ZoomOut()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ZoomOut);
        }

        public bool CanPan() => true;

        public void Pan()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.Pan);
        }

        public bool CanFokus()
        {
            return KostraRaster.SelectedRasterfeld != null;
        }

        public void Fokus()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.Fokus);
        }

        public void ToggleShowOrte()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ToggleShowOrte);
        }

        public void ToggleShowOrtslagen()
        {
            MapViewModel.AddAction(MapViewModel.MapControlAction.ToggleShowOrtslagen);
        }

        public bool CanExecuteIncrementOrtsstufe()
        {
            return Ortsstufe < OrtsStufe.NumberOfStufen - 1;
        }

        public void ExecuteIncrementOrtsstufe()
        {
            Ortsstufe++;
        }

        public bool CanExecuteDecrementOrtsstufe()
        {
            return Ortsstufe > 0;
        }

        public void ExecuteDecrementOrtsstufe()
        {
            Ortsstufe--;
        }

        #endregion

        #region Menü

        public void mnuExtrasEinstellungen_Click()
        {
            new WndSettings { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        public void mnuExtrasLizenzassistent_Click()
        {
            LizenzManager.Instance.StartAssistent();
        }

        public void mnuSolnerexHomePage_Click()
        {
            Help.Instance.StartSOLNEREXHomePage();
        }

        public void mnuSolnerexAbschlussbericht_Click()
        {
            Help.Instance.ShowAbschlussbericht();
        }

        public void mnuSolnerexRevisionsbericht_Click()
        {
            Help.Instance.ShowRevisionsbericht();
        }

        public void mnuHomePage_Click()
        {
            Help.Instance.StartEvdaniaHomePage();
        }

        public void mnuCheckUpdate_Click()
        {
            try
            {
                var uc = new UpdateChecker(HelperClassGeneral.AssemblyFileVersion);
                if (uc.UpdateVerfuegbar)
                    new FrmUpdateMeldung2(uc).ShowDialog();
                else
                    new FrmMessage("Updates", "Es ist kein neueres Update als Version " + HelperClassGeneral.AssemblyFileVersion + " verfügbar.").ShowDialog();
            }
            catch (Exception ex)
            {
                // z. B. Updateserver nicht erreichbar
                Logger.LogException(ex);
                MessageBox.Show(ex.Message, "Updates");
            }
        }

        public void mnuShowErrReport_Click()
        {
            new WndProblembericht(Logger.LogFile) { Owner = Application.Current.MainWindow }.ShowDialog();
        }

        public void mnuHilfeUeber_Click()
        {
            string lizenz = LizenzManager.Instance.IsDemo ? "DEMO-Version" : "Lizenziert für " + LizenzManager.Instance.Kunde;
            MessageBox.Show(string.Format("{0}{1}Version {2}{1}{3}{1}{1}{4}", HelperClassGeneral.AssemblyProduct, Environment.NewLine,
                HelperClassGeneral.AssemblyFileVersion, HelperClassGeneral.AssemblyCopyright, lizenz), "Über");
        }

        public void mnuHilfeIndex_Click()
        {
            Help.Instance.ShowIndex();
        }

        #endregion
    }
}
