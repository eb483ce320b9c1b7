namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The rpmdata.DWM record of a performance record: the control kind and its 40 values.
    /// </summary>
    public class CapacityControlObject
    {
        public CapacityControlObject(int controlKind, double[] data)
        {
            CapControlKind = (CapControlMethod)controlKind;
            Data = data;
        }

        public CapControlMethod CapControlKind { get; }

        public double[] Data { get; }
    }
}
