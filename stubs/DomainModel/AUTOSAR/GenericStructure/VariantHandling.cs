// Stand-in for the host application's domain model (AUTOSAR variant handling): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    /// <summary>A value that may be given by a formula over system constants.</summary>
    public partial interface IAttributeValueVariationPoint : IARObject
    {
    }

    public partial interface IBooleanValueVariationPoint : IAttributeValueVariationPoint
    {
    }

    public partial interface IFloatValueVariationPoint : IAttributeValueVariationPoint
    {
    }

    public partial interface IIntegerValueVariationPoint : IAttributeValueVariationPoint
    {
    }

    public partial interface ILimitValueVariationPoint : IAttributeValueVariationPoint
    {
    }

    public partial interface INumericalValueVariationPoint : IAttributeValueVariationPoint
    {
    }

    public partial interface IPositiveIntegerValueVariationPoint : IAttributeValueVariationPoint
    {
    }

    public partial interface IUnlimitedIntegerValueVariationPoint : IAttributeValueVariationPoint
    {
    }

    /// <summary>A condition given by a formula over system constants.</summary>
    public partial interface IConditionByFormula : IARObject
    {
    }
}
