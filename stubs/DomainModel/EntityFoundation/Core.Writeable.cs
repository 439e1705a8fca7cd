// Stand-in for the host application's entity foundation: not part of this project.
namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IBaseElement
    {
        /// <summary>Success when the element may be changed.</summary>
        ElementCheckResult CheckIsWriteable();
    }
}
