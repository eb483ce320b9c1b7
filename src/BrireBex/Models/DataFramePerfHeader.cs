/*
 * Declares an internal class DataFramePerfHeader with no members.
 */
namespace BrireBex.Models
{
    internal class DataFramePerfHeader
    {
    }
}
