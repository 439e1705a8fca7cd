// Stand-in for the host application's domain model (AUTOSAR common structure: constants, filters, modes,
// resource consumption): not part of this project.
using System;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants
{
    public partial interface IValueSpecification : IARObject
    {
        bool DeleteForComfortableAccess();
    }

    public partial interface IValueDialogContainer : IDisposable
    {
        bool CommitDialog { get; set; }
    }

    public partial interface IConstantSpecification : IIdentifiable
    {
        IARPropertyDescriptor<IValueSpecification> ValueSpec { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Filter
{
    public enum DataFilterTypeEnum
    {
        Always, MaskedNewDiffersMaskedOld, MaskedNewDiffersX, MaskedNewEqualsX, Never, NewIsOutside, NewIsWithin, OneEveryN
    }

    public partial interface IDataFilter : IARObject
    {
        IARPropertyDescriptor<DataFilterTypeEnum> DataFilterType { get; }
        IARPropertyDescriptor<long?> Mask { get; }
        IARPropertyDescriptor<long?> Max { get; }
        IARPropertyDescriptor<long?> Min { get; }
        IARPropertyDescriptor<uint?> Offset { get; }
        IARPropertyDescriptor<uint?> Period { get; }
        IARPropertyDescriptor<long?> X { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration
{
    public partial interface IModeDeclaration : IIdentifiable
    {
        IARPropertyDescriptor<uint?> Value { get; }
    }

    public partial interface IModeDeclarationGroup : IIdentifiable
    {
        IARPropertyDescriptor<IModeDeclaration> InitialModeRef { get; }
        IARPropertyDescriptor<uint?> OnTransitionValue { get; }
    }

    public partial interface IModeDeclarationGroupPrototype : IIdentifiable
    {
        torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ElementCheckResult TrySetTypeTref(IModeDeclarationGroup typeTref);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ResourceConsumption
{
    public partial interface IMemorySection : IIdentifiable
    {
        IARPropertyDescriptor<string> Symbol { get; }
        IARPropertyDescriptor<uint?> Alignment { get; }
        IARPropertyDescriptor<uint?> Size { get; }
        IARPropertyDescriptor<torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.ISwAddrMethod> SwAddrmethodRef { get; }

        /// <summary>The options as one text.</summary>
        string ReadableOptions();

        /// <summary>Sets the options from one text.</summary>
        torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ElementCheckResult TrySetOptions(string options);
    }

    public partial interface IResourceConsumption : IIdentifiable
    {
        ICreateableListDescriptor<IMemorySection> MemorySections { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary
{
    public partial interface ISwAddrMethod : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes
{
    /// <summary>The data type a data prototype is typed by.</summary>
    public partial interface ITypeTref : IIdentifiable
    {
        /// <summary>Whether a constant can be made for this type, or why not.</summary>
        CanCreateConstantKind CheckCanCreateConstant();
    }
}
