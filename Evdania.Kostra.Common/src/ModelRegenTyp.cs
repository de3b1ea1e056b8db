/*
 * Lists the model rain types to choose from, Euler type 1, Euler type 2 or a special form,
 * numbered 0 to 2.
 */
namespace Evdania.Kostra.Common
{
    public enum ModelRegenTyp : int
     {
        /// <summary>
        /// Euler Typ 1 
        /// </summary>
        EulerTyp1 = 0,
        /// <summary>
        /// Euler Typ 2 
        /// </summary>
        EulerTyp2 = 1,
        /// <summary>
        /// Sonderform
        /// </summary>
        Sonderform =2,
    }
}
