using System;

namespace Evdania.Kostra.KostraSOLNEREX.Annotations
{
    /// <summary>
    /// Enumeration der verschiedenen Nutzarten des Elements
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Verwendung des Elements
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>
        /// das Element wird abgefragt
        /// </summary>
        Access = 1 << 0,
        /// <summary>
        /// das Element wird beschrieben
        /// </summary>
        Assign = 1 << 1,
        /// <summary>
        /// das Element wird mittels einer speziellen Funktion instanziiert
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 1 << 2,
        /// <summary>
        /// das Element besitzt keine spezielle Konstruktoren
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 1 << 3
    }
}
