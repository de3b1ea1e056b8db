using System;

namespace Evdania.Kostra.KostraSOLNEREX.Annotations
{
    /// <summary>
    /// Verwendung des Elements durch den Compiler
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// mit vorhandenen Sichtbarkeit wird das Element verwendet
        /// </summary>
        Default = Itself,
        /// <summary>
        /// das Element selbst wird verwendet
        /// </summary>
        Itself = 1,
        /// <summary>
        /// das Element und dessen Mitglieder wird verwendet 
        /// </summary>
        Members = 2,
        /// <summary>
        /// das Element verwendet nur seine Mitglieder
        /// </summary>
        WithMembers = Itself | Members
    }
}
