/*
 * Orders Infragistics tree nodes by the decimal value of their Text rather than as strings, so "9"
 * sorts before "10".
 */
namespace Velneto.RISr2.velvoNor.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class myDecimalSortClass : IComparer
    {
        #region IComparer Members

        int IComparer.Compare(object x, object y)
        {
            try
            {
                // Decimal.Parse reads the text with the current culture's number format.
                decimal decx = Decimal.Parse((x as Infragistics.Win.UltraWinTree.UltraTreeNode).Text);
                decimal decy = Decimal.Parse((y as Infragistics.Win.UltraWinTree.UltraTreeNode).Text);

                return Decimal.Compare(decx, decy);
            }
            catch (Exception)
            {
                // Text that won't parse, or an object that isn't an UltraTreeNode, makes the pair
                // compare as equal.
                return 0;
            }
        }

        #endregion
    }
}
