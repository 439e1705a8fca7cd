// Stand-in for the host application's domain model (AUTOSAR implementation data types): not part of this project.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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

    /// <summary>Whether the sub-elements of an implementation data type (or of its element) fit its category, and what a new category keeps of them.</summary>
    public static class ImplementationDataTypeStructureExtension
    {
        public static bool CheckCategoryAndStructure(this IImplementationDataType dataType)
        {
            return dataType.SubElements.Count <= MostSubElements(dataType.Category.Value);
        }

        public static bool CheckCategoryAndStructure(this IImplementationDataTypeElement element)
        {
            return element.SubElements.Count <= MostSubElements(element.Category.Value);
        }

        /// <summary>After its category was set: deletes the sub-elements of the type (or element) that its category does not hold.</summary>
        internal static void KeepSubElementsOfCategory(object element)
        {
            IList<IImplementationDataTypeElement> subElements = (element as IImplementationDataType)?.SubElements ?? (element as IImplementationDataTypeElement)?.SubElements;
            if (subElements == null)
            {
                return;
            }

            foreach (IImplementationDataTypeElement removed in subElements.Skip(MostSubElements(((IIdentifiable)element).Category.Value)).ToList())
            {
                removed.Delete();
            }
        }

        /// <summary>VALUE and TYPE_REFERENCE hold no sub-element, ARRAY at most one, the other categories any number.</summary>
        private static int MostSubElements(string category)
        {
            return category == "VALUE" || category == "TYPE_REFERENCE" ? 0 : category == "ARRAY" ? 1 : int.MaxValue;
        }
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
