/*
 * Abstract base for calculators that work on a Grunddaten instance.
 */
using KostraSOLNEREX.Data;

namespace KostraSOLNEREX.Calculation
{
    public abstract class Calculator
    {
        public abstract void Calculate(Grunddaten grunddaten);
    }
}
