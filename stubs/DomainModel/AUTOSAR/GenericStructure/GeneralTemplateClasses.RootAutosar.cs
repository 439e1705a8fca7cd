// Stand-in for the host application's domain model (AUTOSAR generic structure): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public partial interface IARObject
    {
        /// <summary>The root AUTOSAR element of the model the element belongs to.</summary>
        torneTec.SystemDesk.DomainModel.AUTOSAR.AutosarTopLevelStructure.IAutosar RootAutosar { get; }
    }
}
