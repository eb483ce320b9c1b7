/*
 * Declares three ways to render an envelope as a System.Drawing Bitmap for the current project and
 * a user id. Each takes a pixel width and height, a background colour and a font.
 */
using System.Drawing;
using BrireBex.SelectObjects;
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    internal interface IEnvelopeBitmapGenerator
    {
        Bitmap GetEnvelopeImageForCurrentProject(System.Guid userId, int width, int height, Color backgroundColour,
            Font envelopeFont, Bitmap refTypeIcon, bool showOpCondsPoint, System.Collections.Generic.Dictionary<int, bool> envelopeVisibility);

        /// <summary>
        /// The data-sheet variant takes a StandardCondition instead of an icon, a point flag and a
        /// visibility map.
        /// </summary>
        Bitmap GetDataSheetEnvelopeImageForCurrentProject(System.Guid userId, int width, int height,
            Color backgroundColour, Font envelopeFont, StandardCondition cond);
        /// <summary>
        /// Takes every parameter of the first method, plus an envelope key view model, an isForVS
        /// flag, a frequency-range string, and a language provider with a language name.
        /// </summary>
        Bitmap GetEnvelopeImageForCurrentProjectWithKey(System.Guid userId, int width, int height, Color backgroundColour,
            Font envelopeFont, Bitmap refTypeIcon, bool showOpCondsPoint, System.Collections.Generic.Dictionary<int, bool> envelopeVisibility, EnvelopeKeyViewModel envelopeKey, bool isForVS, string freqRange, ILanguageProvider languageTranslator, string language);
    }
}
