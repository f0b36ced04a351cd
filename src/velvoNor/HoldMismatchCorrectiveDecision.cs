/*
 * Two corrective choices for a hold mismatch: Expand or Remove.
 */
namespace Velneto.RISr2.velvoNor
{
    public enum HoldMismatchCorrectiveDecision
    {
        Expand = 0,
        Remove = 1
    }
}
