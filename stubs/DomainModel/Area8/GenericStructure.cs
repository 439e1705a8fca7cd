// Stand-in for the host application's domain model (AUTOSAR generic structure): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public partial interface IARObject
    {
        /// <summary>The AUTOSAR meta-class name of the element.</summary>
        string AutosarType { get; }
    }
}
