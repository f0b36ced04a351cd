/*
 * Holds SectionCode, one decimal shared across the process through a static field.
 */
namespace Velneto.RISr2.velvoNor.Utils
{
    public class RISShellViewDataElements
    {
        public static decimal SectionCode;

    }
}
