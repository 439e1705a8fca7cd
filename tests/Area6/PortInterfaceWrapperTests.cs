using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.PortInterface;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Area6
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
            operation.PossibleErrorRefs.Add(error);

            var row = new ClientServerOperationWrapper { Element = operation };

            Assert.Equal("Read", row.ShortName);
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

            Assert.Equal("USE_VOID/ INOUT", row.Direction);
            Assert.Equal(string.Empty, row.DataType);

            var type = ElementFactory.Create<IAutosarDataType>();
            type.ShortName.Set("UInt8");
            argument.TypeTref.Set(type);
            Assert.Equal("UInt8", row.DataType);
        }

        [Fact]
        public void AnAdaptiveErrorRowShowsNoDomainAsEmptyAndASetRowListsItsErrors()
        {
            var error = ElementFactory.Create<IApApplicationError>();
            error.ShortName.Set("Timeout");
            var row = new ApApplicationErrorWrapper { Element = error };
            Assert.Equal(string.Empty, row.ErrorDomainRef);

            var domain = ElementFactory.Create<IApApplicationErrorDomain>();
            domain.ShortName.Set("Net");
            error.ErrorDomainRef.Set(domain);
            Assert.Equal("Net", row.ErrorDomainRef);

            var set = ElementFactory.Create<IApApplicationErrorSet>();
            set.ApApplicationErrorRefs.Add(error);
            var other = ElementFactory.Create<IApApplicationError>();
            other.ShortName.Set("Lost");
            set.ApApplicationErrorRefs.Add(other);
            Assert.Equal("Timeout, Lost", new ApApplicationErrorSetWrapper { Element = set }.ApApplicationErrorRefs);
        }

        [Fact]
        public void AnInvalidationPolicyRowShowsAnUnsetDataElementAsEmpty()
        {
            var policy = ElementFactory.Create<IInvalidationPolicy>();
            policy.HandleInvalid.Set(HandleInvalidEnum.keep);
            var row = new InvalidationPolicyWrapper { Element = policy };

            Assert.Equal(string.Empty, row.DataElementRef);
            Assert.Equal("keep", row.HandleInvalid);

            var dataElement = ElementFactory.Create<IVariableDataPrototype>();
            dataElement.ShortName.Set("Speed");
            policy.DataElementRef.Set(dataElement);
            Assert.Equal("Speed", row.DataElementRef);
        }
    }
}
