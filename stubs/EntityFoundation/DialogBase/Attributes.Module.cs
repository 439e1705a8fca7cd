// Stand-in for the host application's dialog attributes and module numbers
// (torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes): not part of this project.
namespace torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes
{
    /// <summary>The host's module numbers (help and message contexts).</summary>
    public enum Module { DataDictionaryElements = 101 }
}
