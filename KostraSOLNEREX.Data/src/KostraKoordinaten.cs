/*
 * Holds plain coordinate values: geographic length and width, cartesian values tagged with a
 * projection kind, and raster cells. RasterKoordinate packs row and column into one integer as
 * 1000 × zeile + spalte and can unpack it again.
 */
namespace KostraSOLNEREX.Data
{
  public class GeografischeKoordinate
  {
    public double laenge;
    public double breite;

    public GeografischeKoordinate()
      : this( 0, 0 )
    {
    }

    public GeografischeKoordinate( double laenge, double breite )
    {
      this.laenge = laenge;
      this.breite = breite;
    }
  }

  public class KartesischeKoordinate
  {
    public enum Art { GaussKrueger, UTM, LCC}

    public Art art;
    public double rechtswert;
    public double hochwert;

    public KartesischeKoordinate()
      : this( 0, 0, Art.GaussKrueger )
    {
    }
    public KartesischeKoordinate( Art art)
      : this( 0, 0, art)
    {
    }

    /// <summary>
    /// The integer parameters are widened into double fields, so this constructor only sets whole
    /// numbers.
    /// </summary>
    public KartesischeKoordinate( int rechtswert, int hochwert, Art art )
    {
      this.rechtswert = rechtswert;
      this.hochwert = hochwert;
      this.art = art;
    }
  }

  public class RasterKoordinate
  {
    public int zeile;
    public int spalte;

    public RasterKoordinate( int zeile, int spalte )
    {
      this.zeile = zeile;
      this.spalte = spalte;
    }

    public void ReadFromIndex( int index )
    {
      // Index 12034 gives zeile 12 and spalte 34; the round trip with CalcIndex holds only for
      // spalte from 0 to 999 and non-negative values.
      zeile = index / 1000;
      spalte = index % 1000;
    }

    public int CalcIndex()
    {
      return CalcIndex( zeile, spalte );
    }

    public static int CalcIndex( int zeile, int spalte )
    {
      return 1000 * zeile + spalte;
    }
  }
}
