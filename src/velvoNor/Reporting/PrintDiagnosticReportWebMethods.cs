using System.Collections.Specialized;

namespace Velneto.RISr2.velvoNor.Reporting
{
    /// <summary>
    /// The report steps (server web methods) after which a diagnostic report can be printed on the server:
    /// key = the method's name as kept in the user's PrintOnWebMethod preference, value = the text shown.
    /// </summary>
    public static class PrintDiagnosticReportWebMethods
    {
        public static readonly OrderedDictionary mWebMethods = new OrderedDictionary
        {
            { "Dictated", "Dictated" },
            { "SignOne", "Sign One" },
            { "SignTwo", "Sign Two" },
            { "SignThree", "Sign Three" },
        };
    }
}
