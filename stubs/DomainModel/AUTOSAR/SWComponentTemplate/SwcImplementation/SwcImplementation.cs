// Stand-in for the host application's domain model (AUTOSAR software component implementation): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcImplementation
{
    /// <summary>The implementation of an atomic software component.</summary>
    public partial interface ISwcImplementation : IImplementation
    {
        IARPropertyDescriptor<string> RequiredRteVendor { get; }
        IARPropertyDescriptor<ISwcInternalBehavior> BehaviorRef { get; }
    }
}
