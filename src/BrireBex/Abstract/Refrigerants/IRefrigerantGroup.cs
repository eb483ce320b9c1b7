/*
 * Describes refrigerants that share one classification string, with a flag for offering select-all
 * over them.
 */
namespace BrireBex.Abstract.Refrigerants
{
    using System.Collections.Generic;
    using BrireBex.Mobile;

    internal interface IRefrigerantGroup
    {
        string Classification { get; set; }
        bool ShowSelectAllOption { get; set; }
        IEnumerable<IRefrigerantListItem> Refrigerants { get; set; }
    }
}
