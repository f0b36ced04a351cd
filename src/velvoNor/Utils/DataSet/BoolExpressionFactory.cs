/*
 * Builds filter expression objects: value comparisons on a column, and pairs of expressions joined
 * by a boolean comparison type. GetMatchAll and GetMatchNon return value expressions with an empty
 * column name and value that carry only the NoConstraint or MatchNone comparison.
 */
using System;
using Velneto.RISr2.Datastore.WebReference;


namespace Velneto.RISr2.velvoNor.Utils.DataSet
{
    public class BoolExpressionFactory
    {
        public static BaseBoolExpression GetMatchAll()
        {
            return GetValueExpression(string.Empty, string.Empty, ValComparisonType.NoConstraint);
        }

        public static BaseBoolExpression GetMatchNon()
        {
            return GetValueExpression(string.Empty, string.Empty, ValComparisonType.MatchNone);
        }

        public static ValueBoolExpression GetValueExpression(string colName, object val, ValComparisonType comp)
        {
            // Passes ignoreCase as false, so string comparisons made through this overload are
            // case-sensitive.
            return GetValueExpression(colName, val, comp, false);
        }

        public static ValueBoolExpression GetValueExpression(string colName, object val, ValComparisonType comp, bool ignoreCase)
        {
            ValueBoolExpression toRet = new ValueBoolExpression();
            // The column name is upper-cased, so "PatientName" is stored as "PATIENTNAME"; a null
            // colName throws here.
            toRet.ValName = colName.ToUpper();
            toRet.Comparison = comp;
            toRet.StringCaseInvariant = ignoreCase;
            toRet.Val = val;

            return toRet;
        }

        public static MultiBoolExpression GetMultiExpression(BaseBoolExpression expr1, BaseBoolExpression expr2, BoolComparisonType compType)
        {
            MultiBoolExpression toRet = new MultiBoolExpression();
            toRet.E1 = expr1;
            toRet.E2 = expr2;
            toRet.CompType = compType;

            return toRet;
        }
    }
}
