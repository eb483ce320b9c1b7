using System.Text.RegularExpressions;

namespace BrireBex.SelectObjects
{
    public class SearchFilter
    {
        /// <summary>
        /// Turns a user's search text into a valid regular expression: every character matches
        /// itself except the wildcards '*' (any run) and '?' (any one character). Null gives "".
        /// </summary>
        public static string CleanSearchKey(string searchKey)
        {
            return Regex.Escape(searchKey ?? string.Empty).Replace(@"\*", ".*").Replace(@"\?", ".");
        }
    }
}
