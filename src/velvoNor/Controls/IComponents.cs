using System.ComponentModel;

namespace Velneto.RISr2.velvoNor.Controls
{
    /// <summary>
    /// A control that hands out its designer component container, so GUIIntercept can reach
    /// components (tool tips, menus) that are not in its Controls.
    /// </summary>
    public interface IComponents
    {
        IContainer Components { get; }
    }
}
