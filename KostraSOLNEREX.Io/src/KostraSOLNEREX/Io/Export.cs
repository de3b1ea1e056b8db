/*
 * Declares an empty export class in the KostraSOLNEREX.Io namespace.
 */
using KostraSOLNEREX.Data;


namespace KostraSOLNEREX.Io
{
    public class Export
    {
    }
}
