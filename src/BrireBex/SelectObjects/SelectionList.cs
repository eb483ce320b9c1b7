/*
 * Wraps the caller's row list as Rows, keeping that same list rather than a copy.
 */
using System.Collections.Generic;
using BrireBex.Models;

namespace BrireBex.SelectObjects
{
    public class SelectionList
    {
        public SelectionList(List<SelectionListCompressor> rows)
        {
            Rows = rows;
        }

        public List<SelectionListCompressor> Rows { get; }
    }
}
