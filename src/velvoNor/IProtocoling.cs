/*
 * Protocoling contract that opens a protocol detail form for a data-set container with a
 * ProtocolHoldAnswer, and reads an OrgKey and the current contexts. Also declares a handler for a
 * closed progress bar and the hold answers, where Cancel is the zero default.
 */
using System.Collections.Generic;

namespace Velneto.RISr2.velvoNor
{
    public interface IProtocoling
    {
        void OpenProtocolDetailForm(Velneto.RISr2.Datastore.WebReference.DataSetContainer aDSC, ProtocolHoldAnswer ProtHoldAnswer);
        decimal GetOrgKeyFromSectionManager();
        List<Velneto.RISr2.UI.Main_Components.DataWindowViewers.RISContext> GetCurrentContexts();
    }

    public delegate void ProgressBarClosedEventHandler(object sender, ProgressBarClosedEventArgs args);

    public enum ProtocolHoldAnswer
    {
        Cancel = 0,
        Override = 1,
        Exclude = 2,
        ReadOnly = 3,
        NoResolution = 4
    }
}
