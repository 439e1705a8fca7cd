// Stand-in for the host application's domain model (system conditions of a component's internal behavior):
// not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior
{
    /// <summary>A system condition of an internal behavior: a named condition or value used by variation points.</summary>
    public partial interface IVariationPointProxy : IIdentifiable
    {
        IARPropertyDescriptor<VariationPointProxySubtypes.IImplementationDataTypeRef> ImplementationDataTypeRef { get; }
        ICreateablePropertyDescriptor<GenericStructure.VariantHandling.IConditionByFormula> ConditionAccess { get; }
        ICreateablePropertyDescriptor<GenericStructure.VariantHandling.IAttributeValueVariationPoint> ValueAccess { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior.VariationPointProxySubtypes
{
    /// <summary>What a system condition's data type may refer to.</summary>
    public partial interface IImplementationDataTypeRef : IIdentifiable
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    public partial interface IConditionByFormula
    {
        IMixedStringContentDescriptor MixedContent { get; }
    }

    public partial interface IAttributeValueVariationPoint
    {
        IMixedStringContentDescriptor MixedContent { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors
{
    /// <summary>The text of an element held as mixed content.</summary>
    public partial interface IMixedStringContentDescriptor : AUTOSAR.Documentation.TextModel.IMixedContent,
        System.Collections.Generic.IEnumerable<AUTOSAR.Documentation.TextModel.IMixedContentElement>
    {
    }
}
