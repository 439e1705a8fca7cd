// Stand-in for the host application's domain model (AUTOSAR common structure): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration
{
    public partial interface ITrigger : IIdentifiable
    {
        IARPropertyDescriptor<SwImplPolicyEnum> SwImplPolicy { get; }
        ICreateablePropertyDescriptor<IMultidimensionalTime> TriggerPeriod { get; }
    }
}
