// Stand-in for the host application's text formatting helper (torneTec.SystemDesk.GuiFoundation.Helper):
// not part of this project.
using System.Linq;

namespace torneTec.SystemDesk.GuiFoundation.Helper
{
    public static partial class GuiTextFormat
    {
        /// <summary>The text with the first letter of each word in capitals.</summary>
        public static string TitleCaps(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text ?? string.Empty;
            }

            return string.Join(" ", text.Split(' ').Select(word => word.Length == 0 ? word : char.ToUpperInvariant(word[0]) + word.Substring(1)));
        }
    }
}
