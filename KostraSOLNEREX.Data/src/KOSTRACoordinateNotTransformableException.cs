/*
 * Exception subtype that adds no members, so callers can tell it apart only by its type.
 */
using System;

namespace KostraSOLNEREX.Data
{
    public class KOSTRACoordinateNotTransformableException : Exception
    {
    }
}
