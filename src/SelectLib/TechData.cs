/*
 * Lets COM callers walk the technical rows of one compressor or condensing unit a row at a time,
 * through findFirst and findNext pairs for mechanical, electrical, included accessory, optional
 * accessory and motor code data. Each findFirst sets index to 0 and delegates to its findNext.
 * findNext resolves the unit again, returns the row at index and advances index, or nulls the
 * outputs and sets index to -1 when the row or unit is missing. The object keeps no cursor, so the
 * caller carries the position in index between calls. Units are found first by ID, then by model
 * name, refrigerant index and power supply index.
 */
using BrireBex.Abstract;
using BrireBex.Concrete;
using BrireBex.SelectObjects;
using FileReader.Concrete;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace SelectLib
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class TechData : ITechData
    {
        /// <summary>
        /// Built per instance around SelectData.Instance; the find methods only read through it.
        /// </summary>
        private ISelectDataManager _data;

        private TechData()
        {
            _data = new SelectDataManager(SelectData.Instance);
        }

        /// <summary>
        /// Public factory for the private constructor; each call returns a new instance with its
        /// own manager.
        /// </summary>
        public static TechData GetTechData() 
        { 
            return new TechData(); 
        }


        /// <summary>
        /// Restarts the mechanical walk: whatever index the caller passes is overwritten with 0, so
        /// this call returns row 0 and leaves index at 1.
        /// </summary>
        public void findFirstMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            index = 0;
            this.findNextMech(name, refrig, supply, ID, ref index, out transkey, out dataName, out dataValue);
        }

        /// <summary>
        /// Returns the mechanical row at index and increments index. With two rows, index 0 gives
        /// row 0 and then 1, and index 1 gives row 1 and then 2. Index 2 fails the bound check and
        /// sets index to -1 with null names and dataValue -1. A call with -1, or any negative
        /// index, lands in the same end branch, so a loop stops once index is -1.
        /// </summary>
        public void findNextMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            // The ID lookup wins: name, refrig and supply are consulted only when it finds
            // nothing, even if they describe a different unit.
            Compressor compressor = _data.GetCompressorByNonUniqueId(ID);

            if (compressor == null)
            {
                // Takes the first unit whose model name matches and whose refrigerant and power
                // supply indexes equal refrig and supply. A unit with a null refrigerant or
                // powerSupply makes the lifted comparison false and is skipped.
                compressor = _data.Compressors.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            // An unknown unit and an out-of-range index reach the same end branch, so the outputs
            // alone do not tell the caller which one happened.
            if (compressor != null && index > -1 && index < compressor.MechanicalData.Count)
            {
                TechItem tech = compressor.MechanicalData[index];
                // A row without a header yields a null transkey but still returns its name and
                // value.
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                dataName = tech.Name;
                // The row's SortValue is what gets reported as its numeric value.
                dataValue = tech.SortValue;
                index++;
            }
            else
            {
                // Index -1 is the end marker; the other outputs are reset because out parameters
                // must be assigned on every path.
                transkey = null;
                dataName = null;
                index = -1;
                dataValue = -1;
            }
        }

        /// <summary>
        /// Same restart as findFirstMech, applied to the electrical rows.
        /// </summary>
        public void findFirstElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            index = 0;
            this.findNextElec(name, refrig, supply, ID, ref index, out transkey, out dataName, out dataValue);
        }

        /// <summary>
        /// Same lookup and stepping as findNextMech, bounded by ElectricalData.Count instead of
        /// MechanicalData.Count.
        /// </summary>
        public void findNextElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            Compressor compressor = _data.GetCompressorByNonUniqueId(ID);

            if (compressor == null)
            {
                compressor = _data.Compressors.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            if (compressor != null && index > -1 && index < compressor.ElectricalData.Count)
            {
                TechItem tech = compressor.ElectricalData[index];
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                dataName = tech.Name;
                dataValue = tech.SortValue;
                index++;
            }
            else
            {
                transkey = null;
                dataName = null;
                index = -1;
                dataValue = -1;
            }
        }

        /// <summary>
        /// Restarts the condensing unit mechanical walk at row 0.
        /// </summary>
        public void findFirstUMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            index = 0;
            this.findNextUMech(name, refrig, supply, ID, ref index, out transkey, out dataName, out dataValue);
        }

        /// <summary>
        /// Condensing unit counterpart of findNextMech; only the first lookup differs.
        /// </summary>
        public void findNextUMech(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            // Condensing units are matched directly on their index field equal to ID, a linear
            // scan of CondensingUnits, rather than through a manager lookup method.
            CondensingUnit condensingUnit = _data.CondensingUnits.FirstOrDefault(c => c.index == ID);

            if (condensingUnit == null)
            {
                condensingUnit = _data.CondensingUnits.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            // An index past the end of MechanicalData, or a negative one, ends the walk with index
            // -1.
            if (condensingUnit != null && index > -1 && index < condensingUnit.MechanicalData.Count)
            {
                TechItem tech = condensingUnit.MechanicalData[index];
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                dataName = tech.Name;
                dataValue = tech.SortValue;
                index++;
            }
            else
            {
                transkey = null;
                dataName = null;
                index = -1;
                dataValue = -1;
            }
        }

        /// <summary>
        /// Restarts the condensing unit electrical walk at row 0.
        /// </summary>
        public void findFirstUElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            index = 0;
            this.findNextUElec(name, refrig, supply, ID, ref index, out transkey, out dataName, out dataValue);
        }

        /// <summary>
        /// Same flow as findNextUMech, over ElectricalData.
        /// </summary>
        public void findNextUElec(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName, out double dataValue)
        {
            CondensingUnit condensingUnit = _data.CondensingUnits.FirstOrDefault(c => c.index == ID);

            if (condensingUnit == null)
            {
                condensingUnit = _data.CondensingUnits.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            if (condensingUnit != null && index > -1 && index < condensingUnit.ElectricalData.Count)
            {
                TechItem tech = condensingUnit.ElectricalData[index];
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                dataName = tech.Name;
                dataValue = tech.SortValue;
                index++;
            }
            else
            {
                transkey = null;
                dataName = null;
                index = -1;
                dataValue = -1;
            }
        }

        /// <summary>
        /// Restarts the walk over the compressor's included accessories; the accessory walks have
        /// no dataValue output.
        /// </summary>
        public void findFirstIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            index = 0;
            this.findNextIacc(name, refrig, supply, ID, ref index, out transkey, out dataName);
        }

        /// <summary>
        /// Steps through AccessoriesIncluded with the same lookup, bounds and end marker as
        /// findNextMech.
        /// </summary>
        public void findNextIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            Compressor compressor = _data.GetCompressorByNonUniqueId(ID);

            if (compressor == null)
            {
                compressor = _data.Compressors.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            if (compressor != null && index > -1 && index < compressor.AccessoriesIncluded.Count)
            {
                TechItem tech = compressor.AccessoriesIncluded[index];
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                // For accessories, dataName carries the row's TransKey as text rather than its
                // Name, while transkey still comes from the header.
                dataName = tech.TransKey.ToString();
                index++;
            }
            else
            {
                transkey = null;
                dataName = null;
                index = -1;
            }
        }

        /// <summary>
        /// Restarts the compressor optional accessory walk at row 0.
        /// </summary>
        public void findFirstOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            index = 0;
            this.findNextOacc(name, refrig, supply, ID, ref index, out transkey, out dataName);
        }

        /// <summary>
        /// Same as findNextIacc, over AccessoriesOptional.
        /// </summary>
        public void findNextOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            Compressor compressor = _data.GetCompressorByNonUniqueId(ID);

            if (compressor == null)
            {
                compressor = _data.Compressors.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            if (compressor != null && index > -1 && index < compressor.AccessoriesOptional.Count)
            {
                TechItem tech = compressor.AccessoriesOptional[index];
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                dataName = tech.TransKey.ToString();
                index++;
            }
            else
            {
                transkey = null;
                dataName = null;
                index = -1;
            }
        }

        /// <summary>
        /// Restarts the condensing unit included accessory walk at row 0.
        /// </summary>
        public void findFirstUIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            index = 0;
            this.findNextUIacc(name, refrig, supply, ID, ref index, out transkey, out dataName);
        }

        /// <summary>
        /// Uses the condensing unit lookup of findNextUMech with the accessory outputs of
        /// findNextIacc.
        /// </summary>
        public void findNextUIacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            CondensingUnit condensingUnit = _data.CondensingUnits.FirstOrDefault(c => c.index == ID);

            if (condensingUnit == null)
            {
                condensingUnit = _data.CondensingUnits.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            // Bounded by the AccessoriesIncluded count of whichever condensing unit was resolved.
            if (condensingUnit != null && index > -1 && index < condensingUnit.AccessoriesIncluded.Count)
            {
                TechItem tech = condensingUnit.AccessoriesIncluded[index];
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                dataName = tech.TransKey.ToString();
                index++;
            }
            else
            {
                transkey = null;
                dataName = null;
                index = -1;
            }
        }

        /// <summary>
        /// Restarts the condensing unit optional accessory walk at row 0.
        /// </summary>
        public void findFirstUOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            index = 0;
            this.findNextUOacc(name, refrig, supply, ID, ref index, out transkey, out dataName);
        }

        /// <summary>
        /// Same as findNextUIacc, over AccessoriesOptional.
        /// </summary>
        public void findNextUOacc(string name, short refrig, short supply, int ID, ref int index, out string transkey, out string dataName)
        {
            CondensingUnit condensingUnit = _data.CondensingUnits.FirstOrDefault(c => c.index == ID);

            if (condensingUnit == null)
            {
                condensingUnit = _data.CondensingUnits.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            if (condensingUnit != null && index > -1 && index < condensingUnit.AccessoriesOptional.Count)
            {
                TechItem tech = condensingUnit.AccessoriesOptional[index];
                if (tech.Header == null)
                    transkey = null;
                else
                    transkey = tech.Header.Name;
                dataName = tech.TransKey.ToString();
                index++;
            }
            else
            {
                transkey = null;
                dataName = null;
                index = -1;
            }
        }

        /// <summary>
        /// Restarts the compressor motor code walk at row 0.
        /// </summary>
        public void findFirstMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection)
        {
            index = 0;
            findNextMotorCode(name, refrig, supply, ID, ref index, out code, out desc, out value, out connection);
        }

        /// <summary>
        /// Returns the motor code at index as four strings and advances index; the bound test index
        /// &gt;= 0 is equivalent to the index &gt; -1 used by the other walks.
        /// </summary>
        public void findNextMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection)
        {
            Compressor compressor = _data.GetCompressorByNonUniqueId(ID);

            if (compressor == null)
            {
                compressor = _data.Compressors.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            if (compressor != null && index >= 0 && index < compressor.MotorCodes.Count)
            {
                // Fields are copied straight through, so a null field still comes out as null on a
                // successful step; index, not code, marks the end.
                MotorCode mc = compressor.MotorCodes[index];
                code = mc.name;
                desc = mc.description;
                value = mc.value;
                connection = mc.connect;
                index++;
            }
            else
            {
                index = -1;
                code = null;
                desc = null;
                value = null;
                connection = null;
            }
        }

        /// <summary>
        /// Restarts the condensing unit motor code walk at row 0.
        /// </summary>
        public void findFirstUMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection)
        {
            index = 0;
            findNextUMotorCode(name, refrig, supply, ID, ref index, out code, out desc, out value, out connection);
        }

        /// <summary>
        /// Condensing unit counterpart of findNextMotorCode, using the index-field lookup.
        /// </summary>
        public void findNextUMotorCode(string name, short refrig, short supply, int ID, ref int index, out string code, out string desc, out string value, out string connection)
        {
            CondensingUnit condensingUnit = _data.CondensingUnits.FirstOrDefault(c => c.index == ID);

            if (condensingUnit == null)
            {
                condensingUnit = _data.CondensingUnits.FirstOrDefault(c =>
                    c.modelName == name &&
                    c.refrigerant?.index == refrig &&
                    c.powerSupply?.index == supply
                );
            }

            // Past the last motor code, or with a negative index, all four outputs are null and
            // index becomes -1.
            if (condensingUnit != null && index >= 0 && index < condensingUnit.MotorCodes.Count)
            {
                MotorCode mc = condensingUnit.MotorCodes[index];
                code = mc.name;
                desc = mc.description;
                value = mc.value;
                connection = mc.connect;
                index++;
            }
            else
            {
                index = -1;
                code = null;
                desc = null;
                value = null;
                connection = null;
            }
        }
    }
}
