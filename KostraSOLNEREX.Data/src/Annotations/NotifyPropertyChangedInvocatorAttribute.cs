/*
 * Marks a method that raises PropertyChanged for the property named in its argument; a marker
 * for code analysis only.
 */
using System;

namespace KostraSOLNEREX.Data.Annotations
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
