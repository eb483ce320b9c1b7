using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    /// <summary>
    /// Defines functions and properties which belong to Condensing Units.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("9D9F7975-281D-4D29-82FD-AA8DBCD6F12B")]
    public interface ICondensingUnit
    {
        /// <summary>
        /// The variable which holds the CondensingUnit.Id value.
        /// </summary>
        [DispId(1610743808)]
        int Index { get; }

        /// <summary>
        /// The variable which holds the CondensingUnit.Name value.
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
        /// Returns if the condensing unit has EVI or not.
        /// </summary>
        [DispId(1610743813)]
        bool IsEvi { get; }

        /// <summary>
        /// Returns if the condensing unit is transcritical or not.
        /// </summary>
        [DispId(1610743814)]
        bool IsTranscritical { get; }

        /// <summary>
        /// Returns if the condensing unit inverter type is VariableSpeed or not.
        /// </summary>
        [DispId(1610743815)]
        bool IsVariableSpeed { get; }

        /// <summary>
        /// Returns if the condensing unit inverter type is VariableLoad or not.
        /// </summary>
        [DispId(1610743816)]
        bool IsVariableLoad { get; }

        /// <summary>
        /// Returns whether condensing unit is HLR or not.
        /// </summary>
        [Obsolete("isHLR is deprecated, please use Type instead.")]
        [DispId(1610743817)]
        bool IsHLR { get; }

        /// <summary>
        /// Returns whether condensing unit is SEPR compliant or not.
        /// </summary>
        [DispId(1610743818)]
        bool IsSEPRCompliant { get; }

        /// <summary>
        /// Returns whether condensing unit is Tandem Compressor or not.
        /// </summary>
        [DispId(1610743830)]
        bool IsTandemCompressor { get; }

        /// <summary>
        /// The variable which holds the CondensingUnit.CompressorName value.
        /// </summary>
        [DispId(1610743819)]
        string CompressorName { get; }

        /// <summary>
        /// The variable which handles the errors occured because of calculation.
        /// </summary>
        [DispId(1610743820)]
        short ErrorStatus { get; }

        /// <summary>
        /// The variable which specifies the validity of the the selected condensing unit.
        /// </summary>
        [DispId(1610743821)]
        bool IsValid { get; }

        /// <summary>
        /// The object that contains all the data related to specific conditions.
        /// </summary>
        [DispId(1610743822)]
        IModelData Data { get; }

        /// <summary>
        /// The object which holds the calculated SEPR values.
        /// </summary>
        [DispId(1610743823)]
        ISEPRData SEPR { get; }


        [DispId(1610743824)]
        void FindTechnicalData(ref int index, out string headerKey, out int category, out string name, out string value);

        /// <summary>
        /// Returns the accessories data of the specified condensing unit.
        /// </summary>
        /// <param name="index">Specifies the unique value in database, reference value should be 0.</param>
        /// <param name="headerKey">Specifies the header key that is needed to translate the accessories table header.</param>
        /// <param name="transKey">Specifies the transaction key that is needed to translate the accessories table rows.</param>
        /// <param name="category">Specifies the category of the accessory, included or optional.</param>
        /// <param name="name">Specifies the name of the accessory data.</param>
        /// <param name="value">Specifies the accessory technical data value.</param>
        [DispId(1610743825)]
        void FindAccessory(ref int index, out string headerKey, out string transKey, out int category, out string name, out string value);

        /// <summary>
        /// Returns the motor codes data of the specified condensing unit.
        /// </summary>
        /// <param name="index">Specifies the unique value in database, reference value should be 0.</param>
        /// <param name="code">Specifies the motor code of the compressor.</param>
        /// <param name="powerSupply">Specifies the power supply data related to compressor's motor.</param>
        /// <param name="nominalVoltage">Specifies the nominal voltage of the power supply of the motor.</param>
        /// <param name="dolConnection">Specifies the data connection method of the compressor motor.</param>
        /// <param name="startConnection">Specifies the start connection method of the compressor.</param>
        /// <param name="ampsFactor">Specifies the operating currents (RLA) multiplier value of compressor motor.</param>
        [DispId(1610743826)]
        void FindMotorCode(ref int index, out string code, out string powerSupply, out string nominalVoltage, out string dolConnection, out string startConnection, out string ampsFactor);

        /// <summary>
        /// Returns the envelope data related to condensing unit.
        /// </summary>
        /// <param name="index">Specifies the unique value in database, reference value should be 0.</param>
        /// <param name="envelopeType">Specifies the envelope type of the data.</param>
        /// <param name="isSGR">Specifies the isSGR value.</param>
        /// <param name="sgrOrSuperheatValue">Specifies the sgr/superheat value.</param>
        /// <param name="numberOfPoints">Specifies the number of envelope points that represents the envelope for specific ID.</param>
        /// <param name="points">Specifies the array that represent the envelope, an array will be represented by [0-constant temperature,1-constant dew point][pts].</param>
        [DispId(1610743827)]
        void GetEnvelope(ref int index, out int envelopeType, out bool isSGR, out double sgrOrSuperheatValue, out int numberOfPoints, ref double[,] points);

        /// <summary>
        /// To get table data of requested output.
        /// </summary>
        /// <param name="requiredOutput">capacity = 0, power = 1, current = 2, massFlow = 3, heatRejection = 4</param>
        /// <param name="table">populates 2D table data based on output requested</param>
        [DispId(1610743828)]
        void GetTable(int requiredOutput, ref double[,] table);

        /// <summary>
        /// To get table errors
        /// </summary>
        /// <param name="tableErrors">populates 2d errors table based on selection criteria</param>
        [DispId(1610743829)]
        void GetTableErrors(ref int[,] tableErrors);

        /// <summary>
        /// The condensing unit type.
        /// </summary>
        [DispId(1610743831)]
        int Type { get; }
    }
}
