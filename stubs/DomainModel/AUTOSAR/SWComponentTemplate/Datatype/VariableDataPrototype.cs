// Stand-in for the host application's domain model (AUTOSAR data prototypes): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype
{
    public partial interface IVariableDataPrototype : IIdentifiable
    {
    }
}
