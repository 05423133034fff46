/*
 * Numbers items one after another in enumeration order, starting at start (1 by default), so three
 * items get 1, 2, 3.
 */
using DraraDor.Utils.Interfaces;
using System.Collections.Generic;

namespace DraraDor.Utils.Helpers
{
    public static class IndexHelper
    {
        public static void CreateIndex(this IEnumerable<IIndex> objs, int start = 1)
        {
            foreach (var item in objs)
            {
                item.Index = start;
                start++;
            }
        }
    }
}
