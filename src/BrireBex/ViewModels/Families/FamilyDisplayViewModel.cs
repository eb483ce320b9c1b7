/*
 * Declares an internal view-model class that has no members.
 */
namespace BrireBex.ViewModels.Families
{
    internal class FamilyDisplayViewModel
    {
    }
}
