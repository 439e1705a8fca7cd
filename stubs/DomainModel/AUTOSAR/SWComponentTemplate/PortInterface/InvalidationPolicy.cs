// Stand-in for the host application's domain model (AUTOSAR port interfaces): not part of this project.
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface
{
    public partial interface ISenderReceiverInterface
    {
        /// <summary>How receivers handle an invalid value of the data element.</summary>
        HandleInvalidEnum GetInvalidationPolicy(IVariableDataPrototype dataElement);

        /// <summary>Sets how receivers handle an invalid value of the data element.</summary>
        ElementCheckResult TrySInvalidationPolicy(IVariableDataPrototype dataElement, HandleInvalidEnum handleInvalid);
    }

    /// <summary>How a receiver handles an invalid value of a data element.</summary>
    public enum HandleInvalidEnum { none, keep, replace, dontInvalidate, externalReplacement }
}
