// Stand-in for the host application's domain model (AUTOSAR common structure: internal behavior): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior
{
    /// <summary>A critical section that runnables can enter or run inside.</summary>
    public partial interface IExclusiveArea : IIdentifiable
    {
    }
}
