// Stands in for WindowsFormsIntegration at run time under Mono (see the project file): the WPF element
// that hosts a Windows Forms control, as the new scan viewer uses it for its PDF viewer.
namespace System.Windows.Forms.Integration
{
    public class WindowsFormsHost : FrameworkElement
    {
        public Control Child { get; set; }
    }
}
