/*
 * Describes one motor code, with its power supply, voltage, connection and amps-factor text.
 */
namespace BrireBex.ViewModels
{
    class MotorCodeViewModel : ViewModelBase
    {
        public int Index { get; set; }

        public string MotorCode { get; set; }

        public string PowerSupply { get; set; }

        public string NominalVoltage { get; set; }

        public string StartConnection { get; set; }

        public string DolConnection { get; set; }

        public string AmpsFactor { get; set; }

        public MotorCodeViewModel()
        {
			// Index starts at -1 until a real code is assigned. Every text field starts empty, so
			// readers get empty text rather than null.
			Index = -1;
            MotorCode = string.Empty;
            PowerSupply = string.Empty;
            NominalVoltage = string.Empty;
            StartConnection = string.Empty;
            DolConnection = string.Empty;
            AmpsFactor = string.Empty;
        }
    }
}
