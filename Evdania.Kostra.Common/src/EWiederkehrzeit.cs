namespace Evdania.Kostra.Common
{
    /// <summary>
    /// Repräsentation für alle Kostra vertretenen Wiederkehrzeiten (in Jahren).
    /// </summary>
    public enum EWiederkehrzeit : int
    {
        /// <summary>
        /// 1-Jährlich
        /// </summary>
        Jaehrlich = 1,

        /// <summary>
        /// 2-Jährlich
        /// </summary>
        AlleZweiJahre = 2,

        /// <summary>
        /// 3-Jährlich
        /// </summary>
        AlleDreiJahre = 3,

        /// <summary>
        /// 5-Jährlich
        /// </summary>
        AlleFuenfJahre = 5,

        /// <summary>
        /// 10-Jährlich
        /// </summary>
        AlleZehnJahre = 10,

        /// <summary>
        /// 20-Jährlich
        /// </summary>
        AlleZwanzigJahre = 20,

        /// <summary>
        /// 30-Jährlich
        /// </summary>
        AlleDreissigJahre = 30,

        /// <summary>
        /// 50-Jährlich
        /// </summary>
        AlleFuenfzigJahre = 50,

        /// <summary>
        /// 100-Jährlich
        /// </summary>
        AlleHundertJahre = 100
    }
}
