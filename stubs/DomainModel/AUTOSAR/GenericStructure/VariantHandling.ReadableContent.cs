// Stand-in for the host application's domain model (AUTOSAR variant handling): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    /// <summary>An integer value (possibly a formula).</summary>
    public partial interface IIntegerValueVariationPoint : IARObject
    {
        string ReadableContent();
    }

    /// <summary>A positive integer value (possibly a formula).</summary>
    public partial interface IPositiveIntegerValueVariationPoint : IARObject
    {
        string ReadableContent();
    }
}
