/*
 * Date granularities from Day to Year, and time units of minutes or hours.
 */
namespace Velneto.RISr2.velvoNor.MgmtRpts
{
    public enum DateType
    {
        Day = 0,
        Week = 1,
        Month = 2,
        Year = 3
    }

    public enum TimeType
    {
        Minute = 0,
        Hour = 1
    }
}
