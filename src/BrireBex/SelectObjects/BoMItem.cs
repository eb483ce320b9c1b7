namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A bill-of-material line. The product type letter maps to ProductType: 'C' or 'R' compressor,
    /// 'U' condensing unit, 'V' component, 'H' heat pump; any other letter gives none.
    /// </summary>
    public class BoMItem
    {
        public BoMItem(int sequence, int id, char productType, int productSeq, string partCode, string quantity, int productWebId, int quantitativeType)
        {
            Sequence = sequence;
            Id = id;
            ProductSeq = productSeq;
            PartCode = partCode;
            Quantity = quantity;
            ProductWebId = productWebId;
            QuantitativeType = quantitativeType;
            switch (char.ToUpperInvariant(productType))
            {
                case 'C':
                case 'R':
                    ProductType = ProductClass.Compressor;
                    break;
                case 'U':
                    ProductType = ProductClass.CondUnit;
                    break;
                case 'V':
                    ProductType = ProductClass.Component;
                    break;
                case 'H':
                    ProductType = ProductClass.HeatPump;
                    break;
            }
        }

        public int Sequence { get; }

        public int Id { get; }

        public ProductClass? ProductType { get; }

        public int ProductSeq { get; }

        public string PartCode { get; }

        public string Quantity { get; }

        public int ProductWebId { get; }

        public int QuantitativeType { get; }
    }
}
