// Stand-in for the host application's domain model (AUTOSAR value specifications, data filters, variation points):
// not part of this project.
using System.Collections.Generic;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Filter
{
    public partial interface IDataFilter : IARObject
    {
    }
}

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.VariantHandling
{
    public partial interface IBooleanValueVariationPoint : IARObject
    {
        bool? CalculatedValue(IList<RawMessage> messages, object context = null);
        ElementCheckResult TrySetValue(bool value);
    }

    public partial interface IPositiveIntegerValueVariationPoint : IARObject
    {
        ElementCheckResult TrySetReadableContent(string content);
    }
}
