/*
 * Checks the text that the interface grid rows derive from their wrapped model elements. An
 * operation row lists the names of its arguments and of its referenced errors. An argument row
 * combines server policy with direction and shows its type's name. A type set after the row exists
 * still shows up, so the row reads its element when asked.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.PortInterfaces
{
    /// <summary>The grid rows of the port interface dialogs.</summary>
    public class PortInterfaceWrapperTests
    {
        [Fact]
        public void AnOperationRowListsItsArgumentsAndPossibleErrors()
        {
            var iface = ElementFactory.Create<IClientServerInterface>();
            IClientServerOperation operation = iface.Operations.AddNew();
            operation.ShortName.Set("Read");
            operation.Arguments.AddNew().ShortName.Set("Id");
            operation.Arguments.AddNew().ShortName.Set("Value");
            IApplicationError error = iface.PossibleErrors.AddNew();
            error.ShortName.Set("E_BUSY");
            // The error is defined on the interface and then referenced by the operation, and that
            // reference is what the row lists.
            operation.PossibleErrorRefs.Add(error);

            var row = new ClientServerOperationWrapper { Element = operation };

            Assert.Equal("Read", row.ShortName);
            // Argument names are joined with a comma and a space, in the order they were added.
            Assert.Equal("Id, Value", row.Arguments);
            Assert.Equal("E_BUSY", row.ApplicationErrors);
        }

        [Fact]
        public void AnArgumentRowJoinsPolicyAndDirectionAndShowsNoTypeAsEmpty()
        {
            var argument = ElementFactory.Create<IArgumentDataPrototype>();
            argument.Direction.Set(ArgumentDirectionEnum.INOUT);
            argument.ServerArgumentImplPolicy.Set(ServerArgumentImplPolicyEnum.USE_VOID);
            var row = new ArgumentDataWrapper { Element = argument };

            // Policy comes first, then a slash and a space, then the direction, giving USE_VOID/
            // INOUT.
            Assert.Equal("USE_VOID/ INOUT", row.Direction);
            // An argument with no type gives an empty string rather than null.
            Assert.Equal(string.Empty, row.DataType);

            var type = ElementFactory.Create<IAutosarDataType>();
            type.ShortName.Set("UInt8");
            argument.TypeTref.Set(type);
            Assert.Equal("UInt8", row.DataType);
        }
    }
}
