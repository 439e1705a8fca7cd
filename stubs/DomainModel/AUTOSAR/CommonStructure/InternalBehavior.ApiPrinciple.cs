// Stand-in for the host application's domain model (AUTOSAR common structure: internal behavior): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior
{
    /// <summary>How the RTE gives access to an exclusive area.</summary>
    public enum ApiPrincipleEnum
    {
        NOTSET, COMMON, PER_EXECUTABLE
    }
}
