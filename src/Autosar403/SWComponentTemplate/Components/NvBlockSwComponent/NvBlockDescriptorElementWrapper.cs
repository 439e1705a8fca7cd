using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using System;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent
{
    /// <summary>
    /// wrapper for nv block structure element showing the nv block element name
    /// </summary>
    public class NvBlockDescriptorElementWrapper : ElementWrapperBase<INvBlockDescriptor>
    {
        /// <summary>
        /// Icon of the NvBlockDescriptor element.
        /// </summary>
        [WrapperProperty(Header = "")]
        public ImageSource Image => Element.ActualWpfImage.Source;

        /// <summary>
        /// Name column of the list. It reads the element's ShortName value on every get, so a
        /// renamed descriptor shows its current name when the grid re-reads the property.
        /// </summary>
        [WrapperProperty]
        public string ShortName => Element.ShortName.Value;

        /// <summary>
        /// Internal id of the descriptor. It has no WrapperProperty attribute, unlike Image and
        /// ShortName, so it does not follow the attributed properties into the list.
        /// </summary>
        public Guid SdId => Element.SdId;

    }
}
