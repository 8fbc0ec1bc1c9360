using System;
using System.Collections.Generic;

namespace Welvaza.Base.Helpers
{
    /// <summary>
    /// Vergleicht Namen in natürlicher Reihenfolge: Ziffernfolgen nach ihrem Zahlenwert, so dass
    /// "A2" vor "A10" steht. null steht vor jedem Namen.
    /// </summary>
    public class AlphanumComparatorFast : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            }
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                string teilX = Teil(x, ref i);
                string teilY = Teil(y, ref j);
                int result;
                if (char.IsDigit(teilX[0]) && char.IsDigit(teilY[0]))
                {
                    teilX = teilX.TrimStart('0');
                    teilY = teilY.TrimStart('0');
                    result = teilX.Length != teilY.Length ? teilX.Length.CompareTo(teilY.Length) : string.CompareOrdinal(teilX, teilY);
                }
                else
                {
                    result = string.Compare(teilX, teilY, StringComparison.CurrentCulture);
                }
                if (result != 0)
                {
                    return result;
                }
            }
            return (x.Length - i).CompareTo(y.Length - j);
        }

        /// <summary>
        /// Liest ab pos die nächste Folge nur aus Ziffern oder nur aus anderen Zeichen.
        /// </summary>
        private static string Teil(string text, ref int pos)
        {
            int start = pos;
            bool ziffer = char.IsDigit(text[pos]);
            while (pos < text.Length && char.IsDigit(text[pos]) == ziffer)
            {
                pos++;
            }
            return text.Substring(start, pos - start);
        }
    }
}
