namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Repräsentation für alle Koordinatensysteme.
    /// </summary>
    public enum KoordinatenSystem : int     
    {
        /// <summary>
        /// Koordinatensysteme
        /// </summary>
        GKK = 1,

        /// <summary>
        /// Koordinatensysteme
        /// </summary>
        Geografisch = 2,

        /// <summary>
        /// Koordinatensystem
        /// </summary>
        UTM = 3,

        /// <summary>
        /// Koordinatensystem
        /// </summary>
        Raster = 4,

        /// <summary>
        /// Koordinatensystem
        /// </summary>
        LCC = 5,
    }
}
