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
        ElementCheckResult TrySetCategory(string category);
    }

    public static partial class ValidCategoriesExtension
    {
        /// <summary>The categories AUTOSAR defines for an engineering object (source code, header, object code, make file, XML, tool).</summary>
        public static string[] GetValidCategories(this IAutosarEngineeringObject engineeringObject)
        {
            return CommonStructure.Implementation.AutosarEngineeringObjectExtension.Categories.Select(kind => kind.Category).ToArray();
        }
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

    public static class AutosarEngineeringObjectExtension
    {
        /// <summary>The categories of engineering objects, each with the endings of its files' names.</summary>
        internal static readonly (string Category, string[] Endings)[] Categories =
        {
            ("SWSRC", new[] { ".c", ".cpp", ".cc", ".cxx", ".s", ".asm" }),
            ("SWHDR", new[] { ".h", ".hpp", ".hh", ".hxx", ".inc" }),
            ("SWOBJ", new[] { ".o", ".obj", ".a", ".lib", ".so", ".dll", ".elf", ".hex" }),
            ("SWMAKE", new[] { ".mk", ".mak", ".make", "makefile" }),
            ("SWXML", new[] { ".xml", ".arxml", ".xsd" }),
            ("SWTOOL", new[] { ".exe", ".bat", ".cmd", ".sh", ".py", ".pl" }),
        };

        /// <summary>Sets the category whose files' names end as the engineering object's file does; another file leaves the category as it is.</summary>
        public static void SetAutoCategory(this IAutosarEngineeringObject engineeringObject)
        {
            string file = (engineeringObject.EngineeringObjectFileUris.LastOrDefault() ?? string.Empty).ToLowerInvariant();
            string category = Categories.FirstOrDefault(kind => kind.Endings.Any(ending => file.EndsWith(ending, StringComparison.Ordinal))).Category;
            if (category != null)
            {
                engineeringObject.TrySetCategory(category);
            }
        }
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
