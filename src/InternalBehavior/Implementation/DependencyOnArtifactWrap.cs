/*
 * Exposes a dependency-on-artifact element as read-only display values; each getter reads the
 * wrapped Element on every access, so nothing is cached and the values follow the element's
 * current state.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Implementation
{
    public class DependencyOnArtifactWrap : ElementWrapperBase<IDependencyOnArtifact>
    {
        #region Public Explicit Wrapper Properties

        [WrapperProperty(Header = "")]
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                // Precondition: the element must implement IContainsIcons, otherwise the explicit
                // cast throws InvalidCastException.
                return ((IContainsIcons)Element).ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string ShortLabel
        {
            get
            {
                // With no artifact descriptor set, the null-conditional gives null and the empty
                // string is returned; a descriptor whose ShortLabel value is null also yields
                // empty.
                return Element.ArtifactDescriptor.Value?.ShortLabel.Value ?? string.Empty;
            }
        }

        [WrapperProperty]
        public string Category
        {
            get
            {
                // Category falls back to empty the same way as ShortLabel.
                return Element.ArtifactDescriptor.Value?.Category.Value ?? string.Empty;
            }
        }

        [WrapperProperty]
        public string Domain
        {
            get
            {
                // Domain falls back to empty the same way.
                return Element.ArtifactDescriptor.Value?.Domain.Value ?? string.Empty;
            }
        }
        #endregion
    }
}
