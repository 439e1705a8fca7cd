// Stand-in for the host application's domain model (AUTOSAR NV block components): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent
{
    public partial interface INvBlockDescriptor : IIdentifiable
    {
    }
}
