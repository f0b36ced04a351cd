/*
 * Contract through which an implementer receives a non-generic collection of data sets to load.
 */
namespace Velneto.RISr2.DataWindow.DataWindowBase.Interfaces
{
    public interface ILoadData
    {
        void LoadData(System.Collections.ICollection arrDataSets);
    }
}
