/*
 * Declares a power-supply list entry with a name, a supply index and a selection flag.
 */
namespace BrireBex.Abstract
{
    internal interface IPowerSupplyListItem
    {
        string Name { get; set; }
        int PowerSupplyIndex { get; set; }
        bool IsSelected { get; set; }
    }
}
