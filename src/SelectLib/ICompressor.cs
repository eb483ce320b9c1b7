using System;
using System.Runtime.InteropServices;
using SelectLib.Code.Abstract;

namespace SelectLib
{
    /// <summary>
    /// Defines functions and properties which belong to Compressors.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("B9C7BFCF-1F73-4B22-B1F0-217CC8A69A38")]
    public interface ICompressor
    {
        /// <summary>
        /// The variable which holds the Compressor.Id value.
        /// </summary>
        [DispId(1610743808)]
        int Index { get; }

        /// <summary>
        /// The variable which holds the compressor name.
        /// </summary>
        [DispId(1610743809)]
        string Name { get; }

        /// <summary>
        /// The variable which holds the RefrigerantId value.
        /// </summary>
        [DispId(1610743810)]
        int RefrigerantId { get; }

        /// <summary>
        /// The variable which holds the PowerSupplyId value.
        /// </summary>
        [DispId(1610743811)]
        int PowerSupplyId { get; }

        /// <summary>
        /// The variable which holds the FamilyId value.
        /// </summary>
        [DispId(1610743812)]
        int FamilyId { get; }

        /// <summary>
        /// Returns if the compressor has EVI or not.
        /// </summary>
        [DispId(1610743813)]
        bool IsEvi { get; }

        /// <summary>
        /// Returns if the compressor is transcritical or not.
        /// </summary>
        [DispId(1610743814)]
        bool IsTranscritical { get; }

        /// <summary>
        /// Returns if the compressor is VariableSpeed type compressor or not.
        /// </summary>
        [DispId(1610743815)]
        bool IsVariableSpeed { get; }

        /// <summary>
        /// Returns if the compressor is VariableLoad type compressor or not.
        /// </summary>
        [DispId(1610743816)]
        bool IsVariableLoad { get; }

        /// <summary>
        /// The variable which handles the errors occured because of calculation.
        /// </summary>
        [DispId(1610743817)]
        short ErrorStatus { get; }
        
        /// <summary>
        /// The variable which specifies the validity of the the selected compressor.
        /// </summary>
        [DispId(1610743818)]
        bool IsValid { get; }


        /// <summary>
        /// Returns if the compressor is Tandem type compressor or not.
        /// </summary>
        [DispId(1610743829)]
        bool IsTandem { get; }

        /// <summary>
        /// The object that is containing all the data related to specific conditions.
        /// </summary>
        [DispId(1610743819)]
        IModelData Data { get; }

        /// <summary>
        /// Contains a specific algorithm to define whether the speed range at operating point
        /// is within the range or not.        
        /// </summary>
        [DispId(1610743820)]
        ISpeedRangeData SpeedRangeValidityForOpPoint { get; }

        /// <summary>
        /// Returns the mechanical/electrical data of the specified compressor.
        /// </summary>
        /// <param name="index">Specifies the index value in the database, reference value should be 0.</param>
        /// <param name="headerKey">Specifies the header key that is needed to translate the accessories table header.</param>
        /// <param name="category">Specifies the category of the technical data, mechanical or electrical.</param>
        /// <param name="name">Specifies the name of the technical data.</param>
        /// <param name="value">Specifies the accessory technical data value.</param>
        [DispId(1610743821)]
        void FindTechnicalData(ref int index, out string headerKey, out int category, out string name, out string value);

        /// <summary>
        /// Returns the accessories data of the specified compressor.
        /// </summary>
        /// <param name="index">Specifies the unique value in database, reference value should be 0.</param>
        /// <param name="headerKey">Specifies the header key that is needed to translate the accessories table header.</param>
        /// <param name="transKey">Specifies the transaction key that is needed to translate the accessories table rows.</param>
        /// <param name="category">Specifies the category of the accessory, included or optional.</param>
        /// <param name="name">Specifies the name of the accessory data.</param>
        /// <param name="value">Specifies the accessory technical data value.</param>
        [DispId(1610743822)]
        void FindAccessory(ref int index, out string headerKey, out string transKey, out int category, out string name, out string value);

        /// <summary>
        /// Returns the motor codes data of the specified compressor.
        /// </summary>
        /// <param name="index">Specifies the unique value in database, reference value should be 0.</param>
        /// <param name="code">Specifies the motor code of the compressor.</param>
        /// <param name="powerSupply">Specifies the power supply data related to compressor's motor.</param>
        /// <param name="nominalVoltage">Specifies the nominal voltage of the power supply of the motor.</param>
        /// <param name="dolConnection">Specifies the data connection method of the compressor motor.</param>
        /// <param name="startConnection">Specifies the start connection method of the compressor.</param>
        /// <param name="ampsFactor">Specifies the operating currents (RLA) multiplier value of compressor motor.</param>
        [DispId(1610743823)]
        void FindMotorCode(ref int index, out string code, out string powerSupply, out string nominalVoltage, out string dolConnection, out string startConnection, out string ampsFactor);

        /// <summary>
        /// Returns the envelope data related to compressor.
        /// </summary>
        /// <param name="index">Specifies the unique value in database, reference value should be 0.</param>
        /// <param name="envelopeType">Specifies the envelope type of the data.</param>
        /// <param name="isSGR">Specifies the isSGR value.</param>
        /// <param name="sgrOrSuperheatValue">Specifies the sgr/superheat value.</param>
        /// <param name="numberOfPoints">Specifies the number of envelope points that represents the envelope for specific ID.</param>
        /// <param name="points">Specifies the array that represent the envelope, an array will be represented by [0-constant temperature,1-constant dew point][pts].</param>
        [DispId(1610743824)]
        void GetEnvelope(ref int index, out int envelopeType, out bool isSGR, out double sgrOrSuperheatValue, out int numberOfPoints, ref double[,] points);

        /// <summary>
        /// To get polynomial co-efficients.
        /// </summary>
        /// <param name="requiredOutput"> capacity = 0, power = 1, current = 2, massFlow = 3, heatRejection = 4</param>
        /// <param name="coefficients">Coefficients array</param>
        [DispId(1610743825)]
        void GetPolynomialCoefficients(int requiredOutput, ref double[] coefficients);

        /// <summary>
        /// To get table data of requested output.
        /// </summary>
        /// <param name="requiredOutput">capacity = 0, power = 1, current = 2, massFlow = 3, heatRejection = 4</param>
        /// <param name="table">populates 2D table data based on output requested</param>
        [DispId(1610743826)]
        void GetTable(int requiredOutput, ref double[,] table);

        /// <summary>
        /// To get table errors
        /// </summary>
        /// <param name="tableErrors">populates 2d errors table based on selection criteria</param>
        [DispId(1610743827)]
        void GetTableErrors(ref int[,] tableErrors);

        /// <summary>
        /// Max allowed intermediate pressure for the performance file version 
        /// </summary>
        [DispId(1610743828)]
        double MaxAllowedIntermediatePressure { get; }
    }
}
