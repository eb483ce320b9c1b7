/*
 * Declares an internal view-model class that has no members.
 */
namespace BrireBex.ViewModels
{
    internal class CurrencyViewModel
    {
    }
}
