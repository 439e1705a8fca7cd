// Stand-in for the host application's domain model under its older namespace names (torneTec.SystemDesk.Entities.*):
// ports, port interfaces and communication specifications, as the com spec tree items use them. Not part of this project.
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Communication;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using IOldBaseElement = torneTec.SystemDesk.Entities.EntityFoundation.Core.IBaseElement;

namespace torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses
{
    public partial interface IReferrable : DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses.IReferrable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components
{
    public partial interface IPPortPrototype : IPortPrototype
    {
        ICreateableListDescriptor<IPPortComSpec> ProvidedComSpecs { get; }
    }

    public partial interface IRPortPrototype : IPortPrototype
    {
        ICreateableListDescriptor<IRPortComSpec> RequiredComSpecs { get; }
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface
{
    public partial interface IPortInterface : IIdentifiable
    {
    }

    public partial interface ISenderReceiverInterface : IPortInterface
    {
    }

    public partial interface INvDataInterface : IPortInterface
    {
    }

    public partial interface IParameterInterface : IPortInterface
    {
    }

    public partial interface IClientServerInterface : IPortInterface
    {
    }

    public partial interface IModeSwitchInterface : IPortInterface
    {
    }

    public partial interface IClientServerOperation : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype
{
    public partial interface IParameterDataPrototype : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration
{
    public partial interface IModeDeclarationGroupPrototype : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Communication
{
    /// <summary>A communication specification of a provided port.</summary>
    public partial interface IPPortComSpec : IOldBaseElement
    {
    }

    /// <summary>A communication specification of a required port.</summary>
    public partial interface IRPortComSpec : IOldBaseElement
    {
    }

    public partial interface ISenderComSpec : IPPortComSpec
    {
        IARPropertyDescriptor<IVariableDataPrototype> DataElementRef { get; }
    }

    public partial interface INonqueuedSenderComSpec : ISenderComSpec
    {
    }

    public partial interface IQueuedSenderComSpec : ISenderComSpec
    {
    }

    public partial interface INvProvideComSpec : IPPortComSpec
    {
        IARPropertyDescriptor<IVariableDataPrototype> VariableRef { get; }
    }

    public partial interface IParameterProvideComSpec : IPPortComSpec
    {
        IARPropertyDescriptor<IParameterDataPrototype> ParameterRef { get; }
    }

    public partial interface IServerComSpec : IPPortComSpec
    {
        IARPropertyDescriptor<IClientServerOperation> OperationRef { get; }
    }

    public partial interface IModeSwitchSenderComSpec : IPPortComSpec
    {
        IARPropertyDescriptor<IModeDeclarationGroupPrototype> ModeGroupRef { get; }
    }

    public partial interface IReceiverComSpec : IRPortComSpec
    {
        IARPropertyDescriptor<IVariableDataPrototype> DataElementRef { get; }
    }

    public partial interface INonqueuedReceiverComSpec : IReceiverComSpec
    {
    }

    public partial interface IQueuedReceiverComSpec : IReceiverComSpec
    {
    }

    public partial interface INvRequireComSpec : IRPortComSpec
    {
        IARPropertyDescriptor<IVariableDataPrototype> VariableRef { get; }
    }

    public partial interface IParameterRequireComSpec : IRPortComSpec
    {
        IARPropertyDescriptor<IParameterDataPrototype> ParameterRef { get; }
    }

    public partial interface IClientComSpec : IRPortComSpec
    {
        IARPropertyDescriptor<IClientServerOperation> OperationRef { get; }
    }

    public partial interface IModeSwitchReceiverComSpec : IRPortComSpec
    {
    }

    /// <summary>Adds a communication specification of the named kind to a port's list (owned by the port).</summary>
    public static partial class ComSpecListExtensions
    {
        public static INonqueuedSenderComSpec AddNewNonqueuedSenderComSpec(this ICreateableListDescriptor<IPPortComSpec> list) => AddNew<IPPortComSpec, INonqueuedSenderComSpec>(list);
        public static IQueuedSenderComSpec AddNewQueuedSenderComSpec(this ICreateableListDescriptor<IPPortComSpec> list) => AddNew<IPPortComSpec, IQueuedSenderComSpec>(list);
        public static INvProvideComSpec AddNewNvProvideComSpec(this ICreateableListDescriptor<IPPortComSpec> list) => AddNew<IPPortComSpec, INvProvideComSpec>(list);
        public static IParameterProvideComSpec AddNewParameterProvideComSpec(this ICreateableListDescriptor<IPPortComSpec> list) => AddNew<IPPortComSpec, IParameterProvideComSpec>(list);
        public static IServerComSpec AddNewServerComSpec(this ICreateableListDescriptor<IPPortComSpec> list) => AddNew<IPPortComSpec, IServerComSpec>(list);
        public static IModeSwitchSenderComSpec AddNewModeSwitchSenderComSpec(this ICreateableListDescriptor<IPPortComSpec> list) => AddNew<IPPortComSpec, IModeSwitchSenderComSpec>(list);
        public static INonqueuedReceiverComSpec AddNewNonqueuedReceiverComSpec(this ICreateableListDescriptor<IRPortComSpec> list) => AddNew<IRPortComSpec, INonqueuedReceiverComSpec>(list);
        public static IQueuedReceiverComSpec AddNewQueuedReceiverComSpec(this ICreateableListDescriptor<IRPortComSpec> list) => AddNew<IRPortComSpec, IQueuedReceiverComSpec>(list);
        public static INvRequireComSpec AddNewNvRequireComSpec(this ICreateableListDescriptor<IRPortComSpec> list) => AddNew<IRPortComSpec, INvRequireComSpec>(list);
        public static IParameterRequireComSpec AddNewParameterRequireComSpec(this ICreateableListDescriptor<IRPortComSpec> list) => AddNew<IRPortComSpec, IParameterRequireComSpec>(list);
        public static IClientComSpec AddNewClientComSpec(this ICreateableListDescriptor<IRPortComSpec> list) => AddNew<IRPortComSpec, IClientComSpec>(list);
        public static IModeSwitchReceiverComSpec AddNewModeSwitchReceiverComSpec(this ICreateableListDescriptor<IRPortComSpec> list) => AddNew<IRPortComSpec, IModeSwitchReceiverComSpec>(list);

        private static TItem AddNew<TList, TItem>(ICreateableListDescriptor<TList> list) where TItem : class, TList
        {
            TItem item = ElementFactory.CreateOwned<TItem>((list as ListDescriptor<TList>)?.Owner);
            list.Add(item);
            return item;
        }
    }
}
