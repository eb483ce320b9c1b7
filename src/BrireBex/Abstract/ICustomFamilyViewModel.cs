/*
 * Declares an internal interface ICustomFamilyViewModel that has no members.
 */
namespace BrireBex.Abstract
{
    internal interface ICustomFamilyViewModel
    {
    }
}
