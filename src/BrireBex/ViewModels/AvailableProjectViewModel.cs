/*
 * An empty internal class with no members, state or behaviour.
 */
namespace BrireBex.ViewModels
{
    internal class AvailableProjectViewModel
    {
    }
}
