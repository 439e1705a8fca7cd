// Stand-in for the host application's domain model (the file URIs of engineering objects): not part of this project.
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>The host's edit of the file URIs of an engineering object.</summary>
    public static class EngineeringObjectFileUriExtension
    {
        /// <summary>Replaces the file URI <paramref name="oldUri"/> by <paramref name="newUri"/> in its place.</summary>
        public static ElementCheckResult UpdateEngineeringObjectFileUri(this IAutosarEngineeringObject engineeringObject, string oldUri, string newUri)
        {
            int index = engineeringObject.EngineeringObjectFileUris.IndexOf(oldUri);
            if (index < 0)
            {
                return ElementCheckResult.Fail($"The file URI '{oldUri}' is not in the list.");
            }

            engineeringObject.EngineeringObjectFileUris[index] = newUri;
            return ElementCheckResult.Empty;
        }
    }
}
