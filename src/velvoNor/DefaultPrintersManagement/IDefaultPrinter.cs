namespace Velneto.RISr2.velvoNor.DefaultPrintersManagement
{
    /// <summary>
    /// A printing path that picks a printer. DefaultPrintersFactory finds every class that
    /// implements it; DefaultPrintersSettings shows each and keeps its default printer.
    /// </summary>
    public interface IDefaultPrinter
    {
        /// <summary>
        /// Names the consumer: the factory's cache key, the registry value name and the text shown.
        /// </summary>
        string getFactoryIdentifier();

        /// <summary>
        /// The printer this consumer prints to by default; "" when none was chosen.
        /// </summary>
        string DefaultPrinter { get; set; }
    }
}
