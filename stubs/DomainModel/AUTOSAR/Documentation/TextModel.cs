// Stand-in for the host application's domain model (AUTOSAR documentation text model): not part of this project.
namespace torneTec.SystemDesk.DomainModel.AUTOSAR.Documentation.TextModel
{
    /// <summary>Text mixed with markup.</summary>
    public partial interface IMixedContent
    {
        string ConcateToString();
        void ClearStringContent();
        void AddStringContent(string text);
    }
}
