// Stand-in for the host application's domain model (AUTOSAR generic structure): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    /// <summary>An element that may stand in a package.</summary>
    public partial interface IARElement : IIdentifiable
    {
    }
}
