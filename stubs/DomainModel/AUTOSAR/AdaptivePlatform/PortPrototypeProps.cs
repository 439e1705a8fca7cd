// Stand-in for the host application's domain model (what the port prototype dialog reads: ECU configuration
// context, adaptive application components, port props, internal behaviors): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign
{
    public enum SearchIntentionEnum { NotSet, DeployedOnly, NotDeployed }

    public partial interface IRPortPrototypeProps : IARObject
    {
        IARPropertyDescriptor<SearchIntentionEnum> SearchIntention { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.ApplicationStructure
{
    public partial interface IAdaptiveApplicationSwComponentType : ISwComponentType
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior
{
    public partial interface IInternalBehavior : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components
{
    public partial interface IPortPrototype
    {
        ICreateablePropertyDescriptor<IRPortPrototypeProps> PortPrototypeProps { get; }
    }
}
