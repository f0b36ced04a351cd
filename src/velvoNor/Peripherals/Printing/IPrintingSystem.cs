/*
 * Printing contract: print to the named printer the given number of copies.
 */
namespace Velneto.RISr2.velvoNor.Peripherals.Printing
{
    public interface IPrintingSystem
    {
        void Print(string Printer, int NumCopies);
    }
}
