using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    /// <summary>
    /// A common interface containing legacy  functions related to technical data and accessories of Compressor, Condensing Unit.
    /// </summary>
    [Guid("B20A8747-1480-495C-9FAD-7DC0F5FF4203")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITechData
    {
        /// <summary>
        /// Returns the compressor technical data (mechanical).
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findFirstMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns the next compressor technical data (mechanical).
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findNextMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns the compressor technical data (electrical).
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findFirstElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns the next compressor technical data (electrical).
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findNextElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns the condensing unit technical data (mechanical).
        /// </summary>
        /// <param name="name">Specifies the condensing unit name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findFirstUMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns the next condensing unit technical data (mechanical).
        /// </summary>
        /// <param name="name">Specifies the condensing unit name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findNextUMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns the condensing unit technical data (electrical).
        /// </summary>
        /// <param name="name">Specifies the condensing unit name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findFirstUElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns the next condensing unit technical data (electrical).
        /// </summary>
        /// <param name="name">Specifies the condensing unit name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        /// <param name="dataValue">Specifies the technical data value.</param>
        void findNextUElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue);

        /// <summary>
        /// Returns accessories data for included accessories of Compressor technical data.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findFirstIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns next accessory data for included accessories of Compressor technical data.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findNextIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns accessories data for optional accessories of Compressor technical data.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findFirstOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns next accessory data for optional accessories of Compressor technical data. 
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findNextOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns accessories data for included accessories of Condensing unit technical data.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findFirstUIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns next accessory data for included accessories of Condensing unit technical data.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findNextUIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns accessories data for optional accessories of Condensing unit technical data.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findFirstUOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns next accessory data for optional accessories of Condensing unit technical data. 
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="transkey">Specifies the transaction key of the technical data name.</param>
        /// <param name="dataName">Specifies the technical data name.</param>
        void findNextUOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName);

        /// <summary>
        /// Returns motor code data for motor code of compressor.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="code">Specifies the compressor motor code.</param>
        /// <param name="desc">Specifies the description of compressor motor code.</param>
        /// <param name="value">Specifies the availability of compressor motor code.</param>
        /// <param name="connection">Specifies the connection of compressor motor code.</param>
        void findFirstMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection);

        /// <summary>
        /// Returns next motor code data for motor code of compressor.
        /// </summary>
        /// <param name="name">Specifies the compressor name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="code">Specifies the compressor motor code.</param>
        /// <param name="desc">Specifies the description of compressor motor code.</param>
        /// <param name="value">Specifies the availability of compressor motor code.</param>
        /// <param name="connection">Specifies the connection of compressor motor code.</param>
        void findNextMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection);

        /// <summary>
        /// Returns motor code data for motor code of condensing unit.
        /// </summary>
        /// <param name="name">Specifies the condensing unit name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="code">Specifies the compressor motor code.</param>
        /// <param name="desc">Specifies the description of compressor motor code.</param>
        /// <param name="value">Specifies the availability of compressor motor code.</param>
        /// <param name="connection">Specifies the connection of compressor motor code.</param>
        void findFirstUMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection);

        /// <summary>
        /// Returns next motor code data for motor code of condensing unit.
        /// </summary>
        /// <param name="name">Specifies the condensing unit name for which required to get the technical data.</param>
        /// <param name="refrig">Specifies the refrigerant id for which required to get the technical data.</param>
        /// <param name="supply">Specifies the power supply id for which required to get the technical data.</param>
        /// <param name="ID">Specifies the specification id for which required to get the technical data.</param>
        /// <param name="index">Specifies the index value, should always be 0.</param>
        /// <param name="code">Specifies the compressor motor code.</param>
        /// <param name="desc">Specifies the description of compressor motor code.</param>
        /// <param name="value">Specifies the availability of compressor motor code.</param>
        /// <param name="connection">Specifies the connection of compressor motor code.</param>
        void findNextUMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection);
    }
}
