/*
 * Declares an internal class AvailableProjectModel with no members.
 */
namespace BrireBex.Models
{
    internal class AvailableProjectModel
    {
    }
}
