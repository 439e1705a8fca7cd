// Stand-in for the host application's domain model (AUTOSAR mode declarations): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration
{
    public partial interface IModeDeclaration : IIdentifiable
    {
    }

    public partial interface IModeDeclarationGroup : IIdentifiable
    {
    }

    public partial interface IModeDeclarationGroupPrototype : IIdentifiable
    {
    }
}
