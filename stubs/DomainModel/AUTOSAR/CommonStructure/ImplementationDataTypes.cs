// Stand-in for the host application's domain model (AUTOSAR implementation data types): not part of this project.
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.BaseTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes
{
    public partial interface IImplementationDataType : IHasSwDataDefProps, INotifyPropertyChanged
    {
        ICreateableListDescriptor<IImplementationDataTypeElement> SubElements { get; }
        IARPropertyDescriptor<string> TypeEmitter { get; }

        bool CheckCategoryAndStructure();
        ISwBaseType GetBaseType();
        ICompuMethod GetCompuMethod();
        INumericalValueVariationPoint GetEffectiveArraySize();
        ArraySizeSemanticsEnum GetEffectiveArraySizeSemantics();
        ElementCheckResult TrySetBaseType(ISwBaseType baseType);
        ElementCheckResult TrySetCompuMethod(ICompuMethod compuMethod);
        ElementCheckResult TrySetEffectiveArraySize(string arraySize);
        ElementCheckResult TrySetEffectiveArraySizeSemantics(ArraySizeSemanticsEnum arraySizeSemantics);
        void MoveUp(IImplementationDataTypeElement subElement);
        void MoveDown(IImplementationDataTypeElement subElement);
    }

    public partial interface IImplementationDataTypeElement : IIdentifiable, IHasSwDataDefProps, INotifyPropertyChanged
    {
        ICreateableListDescriptor<IImplementationDataTypeElement> SubElements { get; }

        bool CheckCategoryAndStructure();
        ISwBaseType GetBaseType();
        ICompuMethod GetCompuMethod();
        INumericalValueVariationPoint GetEffectiveArraySize();
        ArraySizeSemanticsEnum GetEffectiveArraySizeSemantics();
        ElementCheckResult TrySetBaseType(ISwBaseType baseType);
        ElementCheckResult TrySetCompuMethod(ICompuMethod compuMethod);
        ElementCheckResult TrySetEffectiveArraySize(string arraySize);
        ElementCheckResult TrySetEffectiveArraySizeSemantics(ArraySizeSemanticsEnum arraySizeSemantics);
        void MoveUp(IImplementationDataTypeElement subElement);
        void MoveDown(IImplementationDataTypeElement subElement);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary.SwDataDefPropsContentSubtypes
{
    /// <summary>The target of a pointer: it has data definition properties of its own.</summary>
    public partial interface ISwPointerTargetProps : IHasSwDataDefProps
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.SoftwareSystemHelper
{
    /// <summary>What the host knows of implementation data types.</summary>
    public static partial class ImplementationDataTypeInfo
    {
        public static readonly string[] ValidCategories =
            { "VALUE", "TYPE_REFERENCE", "DATA_REFERENCE", "FUNCTION_REFERENCE", "STRUCTURE", "UNION", "ARRAY" };
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>Whether the user is asked before elements are deleted.</summary>
    public enum DeletionConfirmationMode { Automatic, Never }

    public partial interface IBaseElement
    {
        /// <summary>The project the element belongs to.</summary>
        IProject GetProject();
    }

    /// <summary>The project of the model: deletes elements for the dialogs.</summary>
    public partial interface IProject
    {
        bool DeleteElementsForComfortableAccess(IEnumerable<IBaseElement> elements, DeletionConfirmationMode confirmationMode = DeletionConfirmationMode.Automatic);
    }
}
