namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The public preset codes (SelectApi.CONDITIONS_EN_LT .. CONDITIONS_AHRI_HT).
    /// </summary>
    public enum OpCondPresetType
    {
        LowTemp = 1,
        MedTemp = 2,
        HighTemp = 3,
        AHRILowTemp = 4,
        AHRIMedTemp = 5,
        AHRIHighTemp = 6
    }
}
