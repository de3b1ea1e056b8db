/*
 * Holds eight rainfall base values for one grid cell, one for each of four durations (15, 60, 1440
 * and 4320 minutes) and each of two return periods (1a and 100a). Each value comes either from the
 * stored default arrays or from the duration's Klasse and the matching Klassenfaktor factor. The
 * constructor and SetDemoData load the defaults through the public setters. ApplyKlassenfaktoren
 * overwrites the backing fields directly. ResetToSOLNEREXVorgaben reloads the defaults. GrundwertSource
 * records which source is current, and change events keep bound views in step.
 */
using Evdania.Kostra.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using KostraSOLNEREX.Data.Annotations;

namespace KostraSOLNEREX.Data
{
	public class Grunddaten : INotifyPropertyChanged
	{
		private bool _isDemo;
		/// <summary>
		/// Four defaults in duration order 15, 60, 1440, 4320 minutes. They are kept after loading
		/// so that ResetToSOLNEREXVorgaben can restore them.
		/// </summary>
		private double[] _vorgabewerteJaehrlich;
		private double[] _vorgabewerteAlleHundertJahre;
		private double _wert15min1a;
		private double _wert60min1a;
		private double _wert24h1a;
        private double _wert72h1a;
        private double _wert15min100a;
		private double _wert60min100a;
		private double _wert24h100a;
        private double _wert72h100a;

		/// <summary>
		/// This is only the initial value. Loading defaults through the setters switches it to
		/// IndividuelleKlassenfaktoren, so the constructor and ResetToSOLNEREXVorgaben set it back.
		/// </summary>
		private EKOSTRAGrundwertSource _grundwertSource = EKOSTRAGrundwertSource.SOLNEREXVorgaben;

		public int Spalte { get; }
		public int Zeile { get; }

		public double Wert15min1a
		{
			get { return _wert15min1a; }
			set
			{
				_wert15min1a = value;
				OnPropertyChanged();
				// Any write through this or the other seven value setters marks the data as
				// individually set, including writes from SetVorgabewerte1a and
				// SetVorgabewerte100a.
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}

		public double Wert60min1a
		{
			get { return _wert60min1a; }
			set
			{
				_wert60min1a = value;
				OnPropertyChanged();
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}

		public double Wert24h1a
		{
			get { return _wert24h1a; }
			set
			{
				_wert24h1a = value;
				OnPropertyChanged();
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}
		public double Wert72h1a
		{
			get { return _wert72h1a; }
			set
			{
				_wert72h1a = value;
				OnPropertyChanged();
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}

        public double Wert15min100a
		{
			get { return _wert15min100a; }
			set
			{
				_wert15min100a = value;
				OnPropertyChanged();
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}

		public double Wert60min100a
		{
			get { return _wert60min100a; }
			set
			{
				_wert60min100a = value;
				OnPropertyChanged();
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}

		public double Wert24h100a
		{
			get { return _wert24h100a; }
			set
			{
				_wert24h100a = value;
				OnPropertyChanged();
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}
		public double Wert72h100a
		{
			get { return _wert72h100a; }
			set
			{
				_wert72h100a = value;
				OnPropertyChanged();
				GrundwertSource = EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren;
			}
		}

        /// <summary>
        /// Four classes in duration order 15, 60, 1440, 4320. ApplyKlassenfaktoren reads them by
        /// index, so that order must hold. Both lists stay null after the two-argument constructor.
        /// </summary>
        public List<Klasse> Klassen1a { get; private set; }
        public List<Klasse> Klassen100a { get; private set; }
        public Dictionary<KostraKartenMittelWerteKey, double> KartenKlassenMittelwerte { get; }

		public EKOSTRAGrundwertSource GrundwertSource
		{
			get { return _grundwertSource; }
			set
			{
				_grundwertSource = value;
				OnPropertyChanged();
				// KlassenfaktorDescription is computed from GrundwertSource, so bound views are
				// told to re-read it as well.
				OnPropertyChanged("KlassenfaktorDescription");
			}
		}

		public MultiKlassenFaktor Klassenfaktor { get; set; }

		public string GetKlassenfaktorValueDescription(EWiederkehrzeit wkz, int dauer)
		{
			if (GrundwertSource == EKOSTRAGrundwertSource.SOLNEREXVorgaben)
			{
				return "SOLNEREX-Vorgabe";
			}
			// Klassenfaktor is only ever assigned from outside, so it must be set before any
			// non-default source is asked for here.
			return Klassenfaktor.GetValueDescription(wkz, dauer);
		}

		public string KlassenfaktorDescription
		{
			get
			{
				switch (GrundwertSource)
				{
					case EKOSTRAGrundwertSource.IndividuelleKlassenfaktoren:
						return "Individuelle Klassenfaktoren";
					case EKOSTRAGrundwertSource.SOLNEREXVorgaben:
						return "SOLNEREX-Vorgabe";
					case EKOSTRAGrundwertSource.GlobalerKlassenfaktor:
						// The 15-minute annual factor is the one shown as the global factor,
						// formatted with two decimals.
						return $"Allgm. Klassenfaktor {Klassenfaktor.F15m001:N2}";
					default:
						// Any enum value without a case here throws.
						throw new NotImplementedException();
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Leaves both class lists, the defaults and the map means unset. Only the grid position is
		/// recorded.
		/// </summary>
		public Grunddaten(int spalte, int zeile)
		{
			Spalte = spalte;
			Zeile = zeile;
		}

		public Grunddaten(int spalte, int zeile, double[] klassenJaehrlich, double[] vorgabewerteJaehrlich,
			double[] klassenAlleHundertJahre, double[] vorgabewerteAlleHundertJahre,
			Dictionary<KostraKartenMittelWerteKey, double> kartenKlassenMittelwerte)
			: this(spalte, zeile)
		{
			Spalte = spalte;
			Zeile = zeile;
			_vorgabewerteJaehrlich = vorgabewerteJaehrlich;
			// Each default goes through a setter, so it raises PropertyChanged and switches
			// GrundwertSource to IndividuelleKlassenfaktoren; the source is put back on the
			// defaults afterwards.
			SetVorgabewerte1a();

			_vorgabewerteAlleHundertJahre = vorgabewerteAlleHundertJahre;
			SetVorgabewerte100a();
			GrundwertSource = EKOSTRAGrundwertSource.SOLNEREXVorgaben;

			// Each input array needs eight entries, holding the two bounds of a duration at
			// indexes 2i and 2i+1. For example, 1440 minutes takes indexes 4 and 5.
			Klassen1a = new List<Klasse>
			{
				new Klasse(15, klassenJaehrlich[0], klassenJaehrlich[1]),
				new Klasse(60, klassenJaehrlich[2], klassenJaehrlich[3]),
				new Klasse(1440, klassenJaehrlich[4], klassenJaehrlich[5]),
				new Klasse(4320, klassenJaehrlich[6], klassenJaehrlich[7])
			};

			Klassen100a = new List<Klasse>
			{
				new Klasse(15, klassenAlleHundertJahre[0], klassenAlleHundertJahre[1]),
				new Klasse(60, klassenAlleHundertJahre[2], klassenAlleHundertJahre[3]),
				new Klasse(1440, klassenAlleHundertJahre[4], klassenAlleHundertJahre[5]),
				new Klasse(4320, klassenAlleHundertJahre[6], klassenAlleHundertJahre[7])
			};

			// The dictionary is stored as passed and is not copied.
			KartenKlassenMittelwerte = kartenKlassenMittelwerte;
		}

	    /// <summary>
	    /// Replaces classes and defaults with fixed markers: 8888 for annual values and 9999 for
	    /// hundred-year values. The class bounds must be assigned before the defaults, because the
	    /// defaults are loaded through the setters.
	    /// </summary>
	    public void SetDemoData()
	    {
			_isDemo = true;

			Klassen1a = new List<Klasse>
			{
				new Klasse(15, DemoValue1a, DemoValue1a),
				new Klasse(60, DemoValue1a, DemoValue1a),
				new Klasse(1440, DemoValue1a, DemoValue1a),
				new Klasse(4320, DemoValue1a, DemoValue1a)
			};

			Klassen100a = new List<Klasse>
			{
				new Klasse(15, DemoValue100a, DemoValue100a),
				new Klasse(60, DemoValue100a, DemoValue100a),
				new Klasse(1440, DemoValue100a, DemoValue100a),
				new Klasse(4320, DemoValue100a, DemoValue100a)
			};

            _vorgabewerteJaehrlich = new[] { DemoValue1a, DemoValue1a, DemoValue1a, DemoValue1a };
			SetVorgabewerte1a();
            _vorgabewerteAlleHundertJahre = new[] { DemoValue100a, DemoValue100a, DemoValue100a, DemoValue100a };
			SetVorgabewerte100a();
	    }

		/// <summary>
		/// These static fields are only read, as the demo values for all durations.
		/// </summary>
		private static double DemoValue1a = 8888;
		private static double DemoValue100a = 9999;

		private void SetVorgabewerte1a()
		{
			Wert15min1a = _vorgabewerteJaehrlich[0];
			Wert60min1a = _vorgabewerteJaehrlich[1];
			Wert24h1a = _vorgabewerteJaehrlich[2];
			Wert72h1a = _vorgabewerteJaehrlich[3];
		}

		private void SetVorgabewerte100a()
		{
			Wert15min100a = _vorgabewerteAlleHundertJahre[0];
			Wert60min100a = _vorgabewerteAlleHundertJahre[1];
			Wert24h100a = _vorgabewerteAlleHundertJahre[2];
			Wert72h100a = _vorgabewerteAlleHundertJahre[3];
		}

		/// <summary>
		/// Writes the backing fields and skips the setters. No PropertyChanged is raised and
		/// GrundwertSource is left unchanged, so the caller must set the source and refresh any
		/// bindings. Index i of each class list pairs with the factor for the same duration.
		/// </summary>
		public void ApplyKlassenfaktoren()
		{
			_wert15min1a = Klassen1a[0].CalculateWert(Klassenfaktor.F15m001);
			_wert60min1a = Klassen1a[1].CalculateWert(Klassenfaktor.F60m001);
			_wert24h1a = Klassen1a[2].CalculateWert(Klassenfaktor.F24h001);
			_wert72h1a = Klassen1a[3].CalculateWert(Klassenfaktor.F72h001);

			_wert15min100a = Klassen100a[0].CalculateWert(Klassenfaktor.F15m100);
			_wert60min100a = Klassen100a[1].CalculateWert(Klassenfaktor.F60m100);
			_wert24h100a = Klassen100a[2].CalculateWert(Klassenfaktor.F24h100);
			_wert72h100a = Klassen100a[3].CalculateWert(Klassenfaktor.F72h100);
		}

		public void ResetToSOLNEREXVorgaben()
		{
			SetVorgabewerte1a();
			SetVorgabewerte100a();
			// Comes last because the two loads above set the source to
			// IndividuelleKlassenfaktoren.
			GrundwertSource = EKOSTRAGrundwertSource.SOLNEREXVorgaben;
		}

		public double GetKartenKlassenMittelwert(int dauer, int wkz)
		{
			// Demo mode answers 8888 for any key. Otherwise the dictionary indexer throws
			// KeyNotFoundException when no entry matches the duration and period.
			if (_isDemo) return 8888;
			return KartenKlassenMittelwerte[new KostraKartenMittelWerteKey(dauer, wkz)];
		}

		public Klasse GetKlasse(EWiederkehrzeit wiederkehrzeit, int dauerstufe)
		{
			// First throws InvalidOperationException when no class has that duration, for example
			// dauerstufe 30.
			return GetKlassen(wiederkehrzeit).First(c => c.Dauer == dauerstufe);
		}

		public List<Klasse> GetKlassen(EWiederkehrzeit wiederkehrzeit)
		{
			// Any value other than Jaehrlich gets the hundred-year list.
			if (wiederkehrzeit == EWiederkehrzeit.Jaehrlich)
			{
				return Klassen1a;
			}
			return Klassen100a;
		}

		public double[] GetGrundwerteWiederkehrzeit(EWiederkehrzeit wiederkehrzeit)
		{
			// The result is in the same duration order as the class lists and the default arrays.
			return new double[]
			       {
				       GetGrundwertEinzel(wiederkehrzeit, 15),
				       GetGrundwertEinzel(wiederkehrzeit, 60),
				       GetGrundwertEinzel(wiederkehrzeit, 1440),
				       GetGrundwertEinzel(wiederkehrzeit, 4320)
			       };
		}

		public double GetGrundwertEinzel(EWiederkehrzeit wiederkehrzeit, Int32 dauerstufe)
		{
			switch (wiederkehrzeit)
			{
				case EWiederkehrzeit.Jaehrlich:
					switch (dauerstufe)
					{
						case 15:
							return Wert15min1a;
						case 60:
							return Wert60min1a;
						case 1440: // 24 Stunden
							return Wert24h1a;
						case 4320: // 72 Stunden
							return Wert72h1a;
					}
					break;
				case EWiederkehrzeit.AlleHundertJahre:
					switch (dauerstufe)
					{
						case 15:
							return Wert15min100a;
						case 60:
							return Wert60min100a;
						case 1440: // 24 Stunden
							return Wert24h100a;
						case 4320: // 72 Stunden
							return Wert72h100a;
					}
					break;
			}
			// Reached for any duration outside 15, 60, 1440 and 4320, and for a return period
			// other than Jaehrlich and AlleHundertJahre.
			throw new Exception();
		}
	}
}
