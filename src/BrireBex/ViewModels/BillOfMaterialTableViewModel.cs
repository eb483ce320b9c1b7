/*
 * Holds one category's bill-of-material rows for display, hiding the table when it has no rows and
 * hiding descriptions for Orifice.
 */
#nullable enable

using System;
using System.Collections.Generic;
using BrireBex;
using BrireBex.SelectObjects;

namespace BrireBex.ViewModels
{
    internal class BillOfMaterialTableViewModel
    {
        public BOMCategory Category { get; set; }

        public String Name { get; set; }

        public List<BillOfMaterialItemViewModel> Items { get; set; }

        /// <summary>
        /// A null or empty Items list counts as zero rows, so this is false instead of throwing.
        /// </summary>
        public Boolean IsVisible => (Items?.Count ?? 0) > 0;

        //Some category only will not provide a description.
        public Boolean ShowDescription => Category != BrireBex.SelectObjects.BOMCategory.Orifice;

        public BillOfMaterialTableViewModel()
        {
            Items = new List<BillOfMaterialItemViewModel>();
        }
    }
}
