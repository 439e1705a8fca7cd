// Stand-in for the host application's domain model (AUTOSAR basic software module template): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.BswModuleTemplate.BswBehavior
{
    /// <summary>The internal behavior of a basic software module.</summary>
    public partial interface IBswInternalBehavior : IIdentifiable
    {
        ICreateableListDescriptor<IBswExclusiveAreaPolicy> ExclusiveAreaPolicys { get; }
    }

    /// <summary>The API principle of an exclusive area of a basic software module.</summary>
    public partial interface IBswExclusiveAreaPolicy : IARObject
    {
        IARPropertyDescriptor<IExclusiveArea> ExclusiveAreaRef { get; }
        IARPropertyDescriptor<ApiPrincipleEnum> ApiPrinciple { get; }
        ICreateablePropertyDescriptor<GenericStructure.VariantHandling.IVariationPoint> VariationPoint { get; }
        IARPropertyDescriptor<string> S { get; }
        IARPropertyDescriptor<System.DateTime?> T { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.BswModuleTemplate.BswImplementation
{
    using torneTec.SystemDesk.DomainModel.AUTOSAR.BswModuleTemplate.BswBehavior;

    /// <summary>The implementation of a basic software module.</summary>
    public partial interface IBswImplementation : IImplementation
    {
        IARPropertyDescriptor<IBswInternalBehavior> BehaviorRef { get; }
    }
}
