/*
 * Holds one drawing entry as six read-only values, all fixed once by the constructor.
 */
namespace BrireBex.SelectObjects
{
    public class DrawingData
    {
        /// <summary>
        /// Stores each argument unchanged with no checks, so a null string stays null.
        /// </summary>
        public DrawingData(int index, string name, string aspect, string subKind, string fileName, string kind)
        {
            this.index = index;
            this.name = name;
            this.aspect = aspect;
            this.subKind = subKind;
            this.fileName = fileName;
            this.kind = kind;
        }

        public int index { get; }

        public string name { get; }

        public string aspect { get; }

        public string subKind { get; }

        public string fileName { get; }

        public string kind { get; }
    }
}
