using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    /// <summary>
    /// A common interface containing all the legacy functions available in API.
    /// </summary>
    [Guid("C11F1A4E-A36D-44B4-A2FB-992EEF438ABB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface ILegacyAPI
    {
        /// <summary>
        /// KCRate object.
        /// </summary>
        IKCRate KCRate { get; }
        
        /// <summary>
        /// TechData object.
        /// </summary>
        ITechData TechData { get; }
    }
}
