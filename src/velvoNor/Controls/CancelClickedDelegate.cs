/*
 * Handler signature for a cancel click that carries EventFilmManagementArgs.
 */
namespace Velneto.RISr2.velvoNor.Controls
{
    public delegate void CancelClickedDelegate(object sender, EventFilmManagementArgs eArgs);
}
