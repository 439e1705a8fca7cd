// Stand-in for the host application's element name helper: not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;

namespace torneTec.SystemDesk.DomainModel.EntityFoundation.Core
{
    public static partial class ElementNameHelper
    {
        /// <summary>The short name of an element, and its location: the short names of its owners, outermost first.</summary>
        public static void GetMessageInfos(IBaseElement element, out string name, out string location)
        {
            name = (element as IReferrable)?.ShortName.Value ?? string.Empty;
            var owners = new List<string>();
            for (IBaseElement owner = element?.Owner; owner != null; owner = owner.Owner)
            {
                owners.Insert(0, (owner as IReferrable)?.ShortName.Value ?? string.Empty);
            }

            location = "/" + string.Join("/", owners);
        }
    }
}
