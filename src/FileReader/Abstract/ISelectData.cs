namespace FileReader.Abstract
{
    /// <summary>
    /// The loaded catalogue (FileReader.Concrete.SelectData).
    /// </summary>
    internal interface ISelectData
    {
    }
}
