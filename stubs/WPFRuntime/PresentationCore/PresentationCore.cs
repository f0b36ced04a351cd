// Stands in for PresentationCore at run time under Mono (see the project file): the types the
// scanning classes name in their fields.
namespace System.Windows.Input
{
    public class KeyEventArgs : EventArgs { }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}
