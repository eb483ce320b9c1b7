/*
 * Declares an internal interface IRefrigerantListItem that has no members.
 */
namespace BrireBex.Abstract.Refrigerants
{
    internal interface IRefrigerantListItem
    {
    }
}
