/*
 * Carries three settable strings and a Component together, with no logic or validation.
 */
namespace BrireBex.SelectObjects
{
    internal class ComponentFilter
    {
        public string Manufacturer { get; set; }
        public string Group { get; set; }
        public string Compressor { get; set; }
        public Component Component { get; set; }
    }
}
