// Stand-in for the host application's domain model (AUTOSAR generic structure): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>A file or other artifact an AUTOSAR element refers to (label, category, domain, file URIs).</summary>
    public partial interface IAutosarEngineeringObject : IARObject
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

    public partial interface IAutosarEngineeringObject
    {
        IARPropertyDescriptor<string> ShortLabel { get; }
        IARPropertyDescriptor<string> Category { get; }
        IARPropertyDescriptor<string> Domain { get; }
        IARListDescriptor<string> EngineeringObjectFileUris { get; }
        IARListDescriptor<string> RevisionLabels { get; }

        string[] GetValidCategories();
        ElementCheckResult TrySetCategory(string category);
        /// <summary>Sets the category that fits the engineering object's files.</summary>
        void SetAutoCategory();
        ElementCheckResult UpdateEngineeringObjectFileUri(string oldUri, string newUri);
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

    public partial interface IARObject
    {
        /// <summary>The root AUTOSAR element of the model the element belongs to.</summary>
        IBaseElement RootAutosar { get; }
    }
}
