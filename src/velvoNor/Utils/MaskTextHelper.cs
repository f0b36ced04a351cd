using System.ComponentModel;

namespace Velneto.RISr2.velvoNor.Utils
{
    public static class MaskTextHelper
    {
        /// <summary>
        /// Formats a value with a MaskedTextBox mask (e.g. "000-00-0000"), literals included.
        /// With no mask, or a value the mask does not take, the value is returned as it is.
        /// </summary>
        public static string ApplyMask(string mask, string value)
        {
            if (string.IsNullOrEmpty(mask) || string.IsNullOrEmpty(value))
                return value;
            MaskedTextProvider provider = new MaskedTextProvider(mask);
            if (!provider.Set(value))
                return value;
            return provider.ToString(false, true);
        }
    }
}
