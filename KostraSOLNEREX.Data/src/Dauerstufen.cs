/*
 * Converts rain durations between minute counts and labels such as "15 min" or "3 h", based on one
 * fixed static table of predefined steps. GetBeschreibung formats a count, GetDauerUndEinheit
 * parses a label back, GetBeschreibungen lists labels in table order with an optional filter, and
 * IstGrundwert selects base-value steps per Berechnung.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace KostraSOLNEREX.Data
{
  public class Dauerstufen
  {
    // Dauerstufen Steuerung
    // Dauerstufen werden einmalig hier angelegt
    // alle anderen abhängigen Liesten, wie der Grundwert etc. werden in anderen Funktionen angelegt.
    private static int[] iDauer = { 5,10,15,20,30,45,60,90,120,180,240,360,540,720,1080,1440,2880,4320 };

    private static readonly string stunde = "h";
    private static readonly string minute = "min";

    public static void GetDauerUndBeschreibung( int dauerInMinuten, out int dauer, out string einheit )
    {
      // Non-predefined counts stay in minutes even when divisible by 60, e.g. 150 gives 150 min.
      if ( !IsVordefiniert(dauerInMinuten) )
      {
        dauer = dauerInMinuten;
        einheit = minute;
        return;
      }
      if ( dauerInMinuten < 120 )
      {
        einheit = minute;
        dauer = dauerInMinuten;
      }
      else
      {
        einheit = stunde;
        // Every predefined step from 120 on is a whole hour, so this division is exact: 180 gives
        // 3 h.
        dauer = dauerInMinuten / 60;
      }
    }


    public static string GetBeschreibung(int dauerInMinuten )
    {
      if ( IsVordefiniert( dauerInMinuten ) )
      {
        string einheit;
        int dauer;
        GetDauerUndBeschreibung( dauerInMinuten, out dauer, out einheit );
        return string.Format("{0} {1}",dauer,einheit);
      }
      // Unlike GetDauerUndBeschreibung, whole hours outside the table switch to hours too: 300
      // gives "5 h", but 150 stays "150 min".
      if ( ( dauerInMinuten % 60 == 0 ) && ( dauerInMinuten >= 120 ) )
      {
        return string.Format( "{0} {1}", dauerInMinuten / 60, stunde );
      }
      return string.Format( "{0} {1}", dauerInMinuten, minute );
    }

    public static int GetDauer(string beschreibung )
    {
      // Stays -1 when the label cannot be parsed; "2 h" gives 120.
      int dauer = -1;
      string einheit = null;
      GetDauerUndEinheit( beschreibung, true,  ref dauer, ref einheit );
      return dauer;
    }

    public static bool GetDauerUndEinheit(string beschreibung, bool toMinutes, ref int dauer, ref string einheit)
    {
      bool retVal = false;
      // Splits on single spaces, so "15  min" yields three parts and is rejected; a non-numeric
      // first part throws inside the try and leaves dauer and einheit unchanged.
      var elem = beschreibung.Split( new char[]{' '} );
      var count = elem.Count();
      if ( ( count == 2 ) || ( count == 1 ) )
      {
        try
        {
          var d = Convert.ToInt32( elem[0] );
          // An unknown unit such as "3 d" returns false, while a bare number is taken as minutes.
          if ( count == 2 )
          {
            if ( elem[1] == stunde )
            {
              retVal = true;
              if ( toMinutes )
              {
                // With toMinutes, "3 h" becomes 180 min; otherwise it stays 3 h.
                dauer = d * 60;
                einheit = minute;
              }
              else
              {
                dauer = d;
                einheit = stunde;
              }
            }
            else if ( elem[1] == minute )
            {
              retVal = true;
              dauer = d;
              einheit = minute;
            }
          }
          else
          {
            retVal = true;
            dauer = d;
            einheit = minute;
          }
        }
        catch ( Exception )
        {
        }
      }
      return retVal;
    }

    public static List<string> GetBeschreibungen(Func<int, bool> praed)
    {
      List<string> dauerstufen = new List<string>();
      foreach ( var dauerstufe in iDauer )
      {
        // A null predicate keeps every step.
        if ( praed == null || praed( dauerstufe ) )
        {
          dauerstufen.Add( GetBeschreibung( dauerstufe ) );
        }
      }
      return dauerstufen;    
    }

    public static List<string> GetAlleBeschreibungen()
    {
      return GetBeschreibungen( null );
    }

    public static int[] GetStufen()
    {
      return iDauer;
    }

    public static IEnumerable<int> GetGrundwertStufen(Berechnung berechnung)
    {
      // Lazy, so the filter runs only when the result is enumerated.
      return GetStufen().Where( i => IstGrundwert( berechnung, i ) );
    }

    #region Konstanten, die von allen Managern benutzt werden

    public static int DefaultRegendauer{get { return 60; }}
    public static int MinimaleRegendauer{get { return 5; }}
    public static int MaximaleRegendauer{get { return 720; }}
    public static int ColumnSize { get { return 12; } }

    public static bool IstGrundwert( Berechnung berechnung, int dauerstufe )
    {
      bool retVal = false;
      // 15 and 60 always count; 1440 counts except for RegenwerteDIN1986; 4320 only for
      // Regenwerte; every other step is false.
      switch ( dauerstufe )
      {
        case 15:
          retVal = true;
          break;
        case 60:
          retVal = true;
          break;
        case 1440:
          retVal = berechnung != Berechnung.RegenwerteDIN1986;
          break;
        case 4320:
          retVal = berechnung == Berechnung.Regenwerte;
          break;
      }
      return retVal;
    }
    #endregion Konstanten, die von allen Managern benutzt werden

    public static bool IsVordefiniert( int dauer )
    {
      return iDauer.Count( d => d == dauer ) > 0;
    }

  }
}
