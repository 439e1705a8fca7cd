// Stand-in for the host application's domain model (AUTOSAR generic structure): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses
{
    public partial interface IARObject
    {
        /// <summary>The AUTOSAR tag name of the element's kind (CLIENT-SERVER-INTERFACE).</summary>
        string AutosarType { get; }
    }
}
