// Stand-in for the host application's project (torneTec.SystemDesk.DomainModel.EntityFoundation.Core): not part of this project.
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.Entities.AUTOSAR403.AutosarTopLevelStructure;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    /// <summary>The project of a model (what an element's GetProject() answers): its root is the model's topmost element (the current root is one of the older name too).</summary>
    internal class Project : IProject
    {
        public Project(object root)
        {
            RootAUTOSAR.Set(root as IAUTOSAR);
        }

        public IARPropertyDescriptor<string> File { get; } = new PropertyDescriptor<string>(null);

        public IARPropertyDescriptor<string> Name { get; } = new PropertyDescriptor<string>(null);

        public IARPropertyDescriptor<IAUTOSAR> RootAUTOSAR { get; } = new PropertyDescriptor<IAUTOSAR>(null);

        /// <summary>Deletes each of the elements (the user is not asked); true when done.</summary>
        public bool DeleteElementsForComfortableAccess(IEnumerable<IBaseElement> elements, DeletionConfirmationMode confirmationMode = DeletionConfirmationMode.Automatic)
        {
            foreach (IBaseElement element in elements.ToList())
            {
                element.Delete();
            }

            return true;
        }
    }
}
