// Stand-in for the host application's entity foundation (torneTec.SystemDesk.DomainModel.EntityFoundation.Core):
// not part of this project.
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public partial interface IProject
    {
        IPropertyDescriptor<string> Name { get; }
        /// <summary>The path of the project file.</summary>
        IPropertyDescriptor<string> File { get; }
    }
}
