using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.DependencyOnArtifact;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation
{
    /// <summary>
    /// A class to wrap revision label elements for the grid collection.
    /// </summary>
    public class RevisionElementWrap : ElementWrapperBase<string>
    {
        /// <summary>
        /// Exposes the label string itself as the grid column value.
        /// </summary>
        [WrapperProperty]
        public string RevisionLabels
        {
            get { return this.Element; }
        }
    }
}
