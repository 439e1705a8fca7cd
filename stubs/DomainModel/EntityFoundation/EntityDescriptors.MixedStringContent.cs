// Stand-in for the host application's domain model (a text held as mixed content: the condition and value accesses of
// system conditions): not part of this project.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.Documentation.TextModel;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    /// <summary>Holds the texts of the mixed content for real.</summary>
    internal class MixedStringContentDescriptor : IMixedStringContentDescriptor
    {
        public IARListDescriptor<IMixedContentElement> MixedContentElements { get; } = new ListDescriptor<IMixedContentElement>(null);

        public string ConcateToString()
        {
            return string.Concat(MixedContentElements.Select(element => element.StringElement));
        }

        public void ClearStringContent()
        {
            MixedContentElements.Clear();
        }

        public void AddStringContent(string text)
        {
            MixedContentElements.Add(new TextElement(text));
        }

        public IEnumerator<IMixedContentElement> GetEnumerator()
        {
            return MixedContentElements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private sealed class TextElement : IMixedContentElement
        {
            public TextElement(string text)
            {
                StringElement = text;
            }

            public string StringElement { get; }
        }
    }
}
