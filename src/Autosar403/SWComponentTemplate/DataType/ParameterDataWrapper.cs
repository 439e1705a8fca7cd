using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
    /// <summary>
    /// A wrapper for parameter data
    /// </summary>
    public class ParameterDataWrapper : ElementWrapperBase<IParameterDataPrototype>
    {
        /// <summary>
        /// Gets the image wrapper property
        /// </summary>
        [WrapperProperty(Header = "")]
        public ImageSource Image => Element.ActualWpfImage.Source;

        /// <summary>
        /// Gets the name wrapper property
        /// </summary>
        [WrapperProperty]
        public string ShortName => Element.ShortName.Value;

        /// <summary>
        /// Gets the type wrapper property
        /// </summary>
        [WrapperProperty]
        public string TypeTref => Element.TypeTref.Value == null ? string.Empty : Element.TypeTref.Value.ShortName.Value;

        /// <summary>
        /// Gets the public description of the element
        /// </summary>
        [WrapperProperty]
        public string Desc => Element.SdDescription.Value;
    }
}
