/*
 * Declares an internal class ProjectLegacyFields with no members.
 */
namespace BrireBex.Models
{
    internal class ProjectLegacyFields
    {
    }
}
