// Stand-in for the host application's domain model (AUTOSAR adaptive platform): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface
{
    public partial interface IServiceInterface : IIdentifiable
    {
    }
}
