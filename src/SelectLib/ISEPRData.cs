using System;
using System.Runtime.Serialization.Json;
using System.Runtime.InteropServices;
namespace SelectLib
{
    /// <summary>
    /// Stores SEPR related data.
    /// </summary>
    [Guid("1f86182f-af98-4ffe-b3d3-d08777811e84")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISEPRData
    {
        #region Public Properties
        
        /// <summary>
        /// Calcualted LT SEPR value
        /// </summary>
        double LT { get; }
        
        /// <summary>
        /// Calcualted MT SEPR value
        /// </summary>
        double MT { get; }
        
        /// <summary>
        /// Defines weather SEPR calculated based on COP/SEPR
        /// </summary>
        int EnergyIndex { get; }
        
        /// <summary>
        /// Defines Dew point/ari. Mean temperature reference used for SEPR calculation  
        /// </summary>
        int TemperatureReference { get; }

        #endregion      
    }
}
