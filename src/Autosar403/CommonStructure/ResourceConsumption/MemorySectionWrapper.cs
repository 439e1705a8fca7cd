/*
 * Exposes a memory section element as one row of bindable values (its image, short name and
 * description), each read from the element when accessed. The image property is declared with an
 * empty header.
 */
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ResourceConsumption;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ResourceConsumption
{
    public class MemorySectionWrapper : ElementWrapperBase<IMemorySection>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image => Element.ActualWpfImage.Source;

        [WrapperProperty]
        public string ShortName => Element.ShortName.Value;

        [WrapperProperty]
        public string Desc => Element.SdDescription.Value;
    }
}
