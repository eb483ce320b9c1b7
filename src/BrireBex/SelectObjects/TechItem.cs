using System.Globalization;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// One technical-data or accessory line. Index is the product number the line is keyed by,
    /// productType the product class letter ('C' compressor, 'U' unit, 'V' component, or the
    /// accessory file's own letter) and sequence the line's position in its file.
    /// </summary>
    public class TechItem
    {
        public TechItem(int index, string value, char kind, char productType, double multiplicationFactor, int quantity, TechHeader header, int sequence)
            : this(index, value, string.Empty, kind, productType, multiplicationFactor, quantity, header, sequence)
        {
        }

        public TechItem(int index, string value, string text, char kind, char productType, double multiplicationFactor, int quantity, TechHeader header, int sequence)
        {
            Index = index;
            Value = value;
            Text = text;
            Kind = kind;
            ProductType = productType;
            MultiplicationFactor = multiplicationFactor;
            Quantity = quantity;
            Header = header;
            Sequence = sequence;
        }

        public int Index { get; }

        public string Value { get; }

        public string Text { get; }

        public char Kind { get; }

        public char ProductType { get; }

        public double MultiplicationFactor { get; }

        public int Quantity { get; }

        public TechHeader Header { get; }

        public int Sequence { get; }

        public string Name => Value;

        /// <summary>
        /// The number the value text starts with (e.g. "22 mm" gives 22) times the multiplication
        /// factor; -1 when the text does not start with a number.
        /// </summary>
        public double SortValue
        {
            get
            {
                string text = Value?.Trim() ?? string.Empty;
                int length = 0;
                while (length < text.Length && (char.IsDigit(text[length]) || text[length] == '.' || (length == 0 && text[length] == '-')))
                {
                    length++;
                }
                return double.TryParse(text.Substring(0, length), NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number * MultiplicationFactor : -1;
            }
        }

        /// <summary>
        /// The accessory quantity: "Acc{TransKey}" is the language key of the quantity text.
        /// </summary>
        public int TransKey => Quantity;
    }
}
