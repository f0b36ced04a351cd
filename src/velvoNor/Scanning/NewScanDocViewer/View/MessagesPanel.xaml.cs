/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML, which the
 * constructor loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.RISr2.velvoNor.Scanning.NewScanDocViewer.View
{
    /// <summary>
    /// Interaction logic for MessagesPanel.xaml
    /// </summary>
    public partial class MessagesPanel : UserControl
    {
        public MessagesPanel()
        {
            InitializeComponent();
        }
    }
}
