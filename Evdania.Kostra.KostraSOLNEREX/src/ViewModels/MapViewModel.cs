/*
 * Holds the state the map is bound to: the coordinate object, the selected duration level and
 * return period, the raster visibility and one on/off flag per map layer, each raising
 * PropertyChanged under its own property name. Map commands pass through a queue of action/data
 * tuples. AddAction appends one and raises a change for ActionsProperty, and the receiving side
 * calls GetRemoveAction, which returns the oldest entry and empties the queue. FinishAdd replaces
 * the place list shown on the map. EnumMatchToBooleanConverter lets a boolean binding, such as a
 * radio button, stand for one enum value given as the converter parameter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Media;
using KostraSOLNEREX.Data;
using Color = System.Windows.Media.Color;

namespace Evdania.Kostra.KostraSOLNEREX.ViewModels
{
    /// <summary>
    /// ViewModel für die Karte und die Karteninformationen
    /// </summary>
    public class MapViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Kapselt Methoden zum Zoomen, Wechseln des Layers, und etc
        /// </summary>
        public enum MapControlAction
        {
            /// <summary>
            /// Each value reaches the queue through AddAction together with an optional data
            /// object; the enum itself carries no payload.
            /// </summary>
            ZoomIn,
            ZoomOut,
            ZoomFit,
            ZoomFitBULA,
            ToggleKartenthema,
            ToggleRaster,
            ToggleKostraRaster,
            ToggleLaengenbreitenGrad,
            ToggleShowOrte,
            ToggleShowOrtslagen,
            ChangeShowOrte,
            NewCoordinate,
            NewOrt,
            MarkRasterFeld,
            ReInitLayer,
            Fokus,
            Pan
        }

        /// <summary>
        /// Die in der Karte anzuzeigenden Orte.
        /// </summary>
        private ObservableCollection<Ort> m_Orte;

        /// <summary>
        /// Plain auto-property: assigning it raises no PropertyChanged, so bindings are not told
        /// about a new raster.
        /// </summary>
        public KostraRasterShape KostraRaster { get; set; }

        /// <summary>
        /// Set only in the constructor from its argument; the argument is not checked for null, and
        /// the property raises no change notification.
        /// </summary>
        public KostraKoordinate Koordinaten { get; private set; }

        int m_Dauerstufe;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public int Dauerstufe
        {
            get { return m_Dauerstufe; }
            set
            {
                m_Dauerstufe = value;
                NotifyPropertyChanged("Dauerstufe");
            }
        }

        double m_Wiederkehrzeit;
        public double Wiederkehrzeit
        {
            get { return m_Wiederkehrzeit; }
            set
            {
                m_Wiederkehrzeit = value;
                NotifyPropertyChanged("Wiederkehrzeit");
            }
        }

        /// <summary>
        /// Layer flags start as false, except Landesgrenzen and Meere, which are initialised to
        /// true, so those two layers are active on a new view model.
        /// </summary>
        private bool _kartenthemaGemeindegrenzenActive;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaKreisgrenzenActive;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaPLZBezirkeActive;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaSiedlungsflaechenActive;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaLandesgrenzenActive = true;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaStehGewaesserActive;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaFliessgewaesserActive;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaMeereActive = true;

        /// <summary>
        /// Zustand Layer ausblenden wie eingestellt
        /// </summary>
        private bool _kartenthemaBABActive;

        /// <summary>
        /// merken ob der Raster angezeigt werden soll falls die Karte neu gezeichnet werden muss
        /// </summary>
        bool m_NiederschlagsRasterVisible;
        public bool NiederschlagsRasterVisible
        {
            get { return m_NiederschlagsRasterVisible; }
            set
            {
                m_NiederschlagsRasterVisible = value;
                NotifyPropertyChanged("NiederschlagsRasterVisible");
            }
        }

        /// <summary>
        /// Creates the empty action queue and place list up front, so AddAction and FinishAdd never
        /// meet a null collection.
        /// </summary>
        public MapViewModel(KostraKoordinate koordinaten)
        {
            Koordinaten = koordinaten;
            ActionsProperty = new ObservableCollection<Tuple<MapControlAction, object>>();
            m_Orte = new ObservableCollection<Ort>();
        }

        // handles the INotifyPropertyChanged interface... we must informed the UI/GUI of the changes so they take action
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The string passed must match the property name exactly, or bound controls do not
        /// refresh; no event is raised when nobody has subscribed.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        // provides easy access to all map actions...
        public ObservableCollection<Tuple<MapControlAction, object>> ActionsProperty
        {
            // The setter is public, and replacing the collection this way raises no
            // PropertyChanged.
            get;
            set;
        }

        /// <summary>
        /// Es kann eine MapControlAction hinzugefügt werden.
        /// </summary>
        /// <param name="action">Der Kartenaction</param>
        /// <param name="dataForAction">(optional) Daten für die Action</param>
        public void AddAction(MapControlAction action, object dataForAction = null)
        {
            // Appending to the ObservableCollection raises its own CollectionChanged first; the
            // PropertyChanged that follows is for listeners bound to the property itself.
            ActionsProperty.Add(new Tuple<MapControlAction, object>(action, dataForAction));

            // inform that the property has changed the "Outer" UI/GUI bind to this property
            NotifyPropertyChanged("ActionsProperty");
        }

        /// <summary>
        /// Die erste Action wird entnommen, alle vorhandenen Actions werden danach entfernt.
        /// </summary>
        /// <returns></returns>
        public Tuple<MapControlAction, object> GetRemoveAction()
        {
            // Callers must make sure that at least one action is queued, because on an empty
            // collection this indexer throws ArgumentOutOfRangeException.
            Tuple<MapControlAction, object> firstAction = ActionsProperty[0];

            // Everything is dropped, not only the returned entry: with ZoomIn and then Pan queued,
            // ZoomIn is returned and Pan is discarded.
            ActionsProperty.Clear();

            return firstAction;
        }

        public void FinishAdd(List<Ort> orte)
        {
            // A null list is treated like an empty one: the places are cleared and the change is
            // still announced.
            if (orte == null)
            {
                m_Orte.Clear();

                NotifyPropertyChanged("Orte");

                return;
            }

            // The previous places are replaced, not merged; the new list is copied in its given
            // order, duplicates included.
            m_Orte.Clear();
            foreach (Ort ort in orte)
            {
                m_Orte.Add(ort);
            }

            NotifyPropertyChanged("Orte");
        }

        /// <summary>
        /// Alle Orte, Ortslagen und ihre jeweiligen Koordinaten.
        /// </summary>
        /// <value>Alle Orte inkl. Ortslagen.</value>
        public Orte AlleOrte
        {
            // Reads Orte.Instance() on each access; this class keeps no copy of its own.
            get { return Orte.Instance(); }
        }

        /// <summary>
        /// Kartenthema Gemeindegrenzen
        /// </summary>
        public bool KartenthemaGemeindegrenzenActive
        {
            get { return _kartenthemaGemeindegrenzenActive; }
            set
            {
                _kartenthemaGemeindegrenzenActive = value;
                NotifyPropertyChanged("KartenthemaGemeindegrenzenActive");
            }
        }

        /// <summary>
        /// Kartenthema Kreisgrenzen
        /// </summary>
        public bool KartenthemaKreisgrenzenActive
        {
            get { return _kartenthemaKreisgrenzenActive; }
            set
            {
                _kartenthemaKreisgrenzenActive = value;
                NotifyPropertyChanged("KartenthemaKreisgrenzenActive");
            }
        }

        /// <summary>
        /// Kartenthema PLZ-Bezirke
        /// </summary>
        public bool KartenthemaPLZBezirkeActive
        {
            get { return _kartenthemaPLZBezirkeActive; }
            set
            {
                _kartenthemaPLZBezirkeActive = value;
                NotifyPropertyChanged("KartenthemaPLZBezirkeActive");
            }
        }

        /// <summary>
        /// Kartenthema Siedlungsflächen
        /// </summary>
        public bool KartenthemaSiedlungsflaechenActive
        {
            get { return _kartenthemaSiedlungsflaechenActive; }
            set
            {
                _kartenthemaSiedlungsflaechenActive = value;
                NotifyPropertyChanged("KartenthemaSiedlungsflaechenActive");
            }
        }

        /// <summary>
        /// Kartenthema Landesgrenzen
        /// </summary>
        public bool KartenthemaLandesgrenzenActive
        {
            get { return _kartenthemaLandesgrenzenActive; }
            set
            {
                _kartenthemaLandesgrenzenActive = value;
                NotifyPropertyChanged("KartenthemaLandesgrenzenActive");
            }
        }

        /// <summary>
        /// Kartenthema Stehende Gewässer
        /// </summary>
        public bool KartenthemaStehendeGewaesserActive
        {
            // The notification uses the property name KartenthemaStehendeGewaesserActive, not the
            // shorter field name, because bindings listen for the property.
            get { return _kartenthemaStehGewaesserActive; }
            set
            {
                _kartenthemaStehGewaesserActive = value;
                NotifyPropertyChanged("KartenthemaStehendeGewaesserActive");
            }
        }

        /// <summary>
        /// Kartenthema Fließgewässer
        /// </summary>
        public bool KartenthemaFliessgewaesserActive
        {
            get { return _kartenthemaFliessgewaesserActive; }
            set
            {
                _kartenthemaFliessgewaesserActive = value;
                NotifyPropertyChanged("KartenthemaFliessgewaesserActive");
            }
        }

        /// <summary>
        /// Kartenthema Meere
        /// </summary>
        public bool KartenthemaMeereActive
        {
            get { return _kartenthemaMeereActive; }
            set
            {
                _kartenthemaMeereActive = value;
                NotifyPropertyChanged("KartenthemaMeereActive");
            }
        }

        /// <summary>
        /// Kartenthema Stark belastete Autobahnen
        /// </summary>
        public bool KartenthemaBABActive
        {
            get { return _kartenthemaBABActive; }
            set
            {
                _kartenthemaBABActive = value;
                NotifyPropertyChanged("KartenthemaBABActive");
            }
        }
    }

    public class EnumMatchToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return false;
            }

            // Both sides are compared as text without regard to case: a bound value ZoomIn with
            // the parameter "zoomin" gives true, and a null value or parameter gives false.
            string checkValue = value.ToString();
            string targetValue = parameter.ToString();
            return checkValue.Equals(targetValue, StringComparison.InvariantCultureIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return null;
            }

            // The bound value must be a bool; any other type makes this cast throw.
            bool useValue = (bool)value;
            string targetValue = parameter.ToString();
            if (useValue)
            {
                // Enum.Parse is called without ignoreCase, so the parameter must name the member
                // exactly and targetType must be an enum type, or it throws ArgumentException.
                return Enum.Parse(targetType, targetValue);
            }
            // False leaves the source as it is: the other radio button of the group sets it.
            return Binding.DoNothing;
        }
    }
}
