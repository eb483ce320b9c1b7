/*
 * Describes an envelope chart legend: the compressor, its product class and flags, the operating
 * point, and a list of key items.
 */
using BrireBex.Enums;
using BrireBex.SelectObjects;
using System.Collections.Generic;

namespace BrireBex.ViewModels
{
    class EnvelopeKeyViewModel : ViewModelBase
    {
        #region Properties

        public string CompressorName { get; set; }

        public bool HasMaximalKey { get; set; }

        public bool MaximalKeyIsDashed { get; set; }

        public ProductClass ProductClass { get; set; }

        public bool IsTranscrit { get; set; }

        public bool IsUnitEnv { get; set; }

        public bool IsEnvForVS { get; set; }

        /// <summary>
        /// Evap and Cond hold the operating point that the legend reports alongside
        /// ConditionsInsideEnvelope.
        /// </summary>
        public double Evap { get; set; }

        public double Cond { get; set; }

        public List<EnvelopeKeyItemViewModel> EnvelopeKeys { get; set; }

        public bool HasMaxPowerLine { get; set; }

        public string MaxPowerLineKey { get; set; }

        public bool HasMaxPressureLine { get; set; }

        public bool ConditionsInsideEnvelope { get; set; }

        #endregion
        
        public EnvelopeKeyViewModel()
        {
            // The list of key items starts empty and is filled by appending.
            this.EnvelopeKeys = new List<EnvelopeKeyItemViewModel>();
        }
    }
}
