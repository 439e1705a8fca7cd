// Stand-in for the host application's domain model (engineering objects, artifacts, projects, working directories):
// not part of this project.
using System;
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>A file or artifact of the engineering process, with its revisions.</summary>
    public partial interface IAutosarEngineeringObject : IARObject
    {
        IARPropertyDescriptor<string> ShortLabel { get; }
        IARPropertyDescriptor<string> Category { get; }
        IARPropertyDescriptor<string> Domain { get; }
        ICreateableListDescriptor<string> EngineeringObjectFileUris { get; }
        ICreateableListDescriptor<string> RevisionLabels { get; }
        string[] GetValidCategories();
        ElementCheckResult TrySetCategory(string category);
    }

    /// <summary>The host's checks of revision labels.</summary>
    public static class RevisionLabelListExtension
    {
        /// <summary>Whether <paramref name="revisionLabel"/> may be added: it must be given and not be in the list yet.</summary>
        public static ElementCheckResult CanAdd(this IARListDescriptor<string> revisionLabels, string revisionLabel)
        {
            if (string.IsNullOrWhiteSpace(revisionLabel))
            {
                return ElementCheckResult.Fail("The revision label is empty.");
            }

            return revisionLabels.Contains(revisionLabel)
                ? ElementCheckResult.Fail($"The revision label '{revisionLabel}' exists already.")
                : ElementCheckResult.Empty;
        }
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Implementation
{
    /// <summary>The dependency of an implementation on an artifact (a file described by an engineering object).</summary>
    public partial interface IDependencyOnArtifact : IIdentifiable
    {
        ICreateablePropertyDescriptor<IAutosarEngineeringObject> ArtifactDescriptor { get; }
    }
}

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IProject
    {
        /// <summary>The path of the project file.</summary>
        IARPropertyDescriptor<string> File { get; }
        IARPropertyDescriptor<string> Name { get; }
    }
}
