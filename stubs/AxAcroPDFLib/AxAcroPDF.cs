// Stands in for the Adobe Reader ActiveX control wrapper AxAcroPDFLib.AxAcroPDF. GUIIntercept only tests
// whether a control is one (right-to-left layout), so this is a plain control type.
namespace AxAcroPDFLib
{
    public class AxAcroPDF : System.Windows.Forms.Control
    {
    }
}
