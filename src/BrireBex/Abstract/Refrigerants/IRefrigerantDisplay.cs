/*
 * Describes a refrigerant display as a settable sequence of refrigerant groups.
 */
namespace BrireBex.Abstract.Refrigerants
{
    using System.Collections.Generic;

    internal interface IRefrigerantDisplay
    {
        IEnumerable<IRefrigerantGroup> Groups { get; set; }
    }
}
