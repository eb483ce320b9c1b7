/*
 * Describes one entry in an envelope legend: the envelope it refers to, its colour, label and
 * hatching.
 */
using BrireBex.Enums;
using System.Drawing;

namespace BrireBex.ViewModels
{
    class EnvelopeKeyItemViewModel : ViewModelBase
    {
        #region Properties
        public int EnvelopeIndex { get; set; }

        public Color KeyColour { get; set; }

        public string KeyName { get; set; }

        public bool IsCrossHatched { get; set; }

        #endregion

    }
}
