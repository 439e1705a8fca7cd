// Stand-in for the host application's domain model (text content held as a list of texts): not part of this project.
using System.Collections.Generic;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.Documentation.TextModel
{
    public static partial class StringContentExtension
    {
        /// <summary>The texts as one text.</summary>
        public static string ConcateToString(this IEnumerable<string> content)
        {
            return string.Concat(content);
        }

        public static void ClearStringContent(this IList<string> content)
        {
            content.Clear();
        }

        public static void AddStringContent(this IList<string> content, string text)
        {
            content.Add(text);
        }
    }
}
