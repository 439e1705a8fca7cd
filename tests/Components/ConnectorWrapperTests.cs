/*
 * Reads the end columns of assembly and delegation connector wrappers while the connector's
 * instance references are filled in step by step. An absent reference shows an empty string. A
 * reference that exists but lacks its component or its port shows ~MissingComponent~ or
 * ~MissingPort~ in that place, joined as component.port.
 */
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.Components
{
    public class ConnectorWrapperTests
    {
        private static ISwComponentPrototype Component(string name)
        {
            var component = ElementFactory.Create<ISwComponentPrototype>();
            component.ShortName.Set(name);
            return component;
        }

        private static T Port<T>(string name) where T : class, IPortPrototype
        {
            var port = ElementFactory.Create<T>();
            port.ShortName.Set(name);
            return port;
        }

        [Fact]
        public void AssemblyEndsShowComponentDotPortWithPlaceholdersForMissingParts()
        {
            var connector = ElementFactory.Create<IAssemblySwConnector>();
            var wrapper = new AssemblySwConnectorWrapper { Element = connector };
            Assert.Equal(string.Empty, wrapper.ProviderIref);
            Assert.Equal(string.Empty, wrapper.MappingRef);

            // SetNew creates the provider reference, so the column changes from empty to the
            // component name plus a placeholder for the port.
            connector.ProviderIref.SetNew().ContextComponentRef.Set(Component("Ctrl"));
            Assert.Equal("Ctrl.~MissingPort~", wrapper.ProviderIref);

            // Only the target port is set on the requester side, so the placeholder stands in for
            // the component.
            connector.RequesterIref.SetNew().TargetRPortRef.Set(Port<IRPortPrototype>("SpeedIn"));
            Assert.Equal("~MissingComponent~.SpeedIn", wrapper.RequesterIref);
        }

        [Fact]
        public void DelegationInnerPortReadsEitherPortKind()
        {
            var connector = ElementFactory.Create<IDelegationSwConnector>();
            var wrapper = new DelegationSwConnectorWrapper { Element = connector };
            Assert.Equal(string.Empty, wrapper.InnerPortIref);
            Assert.Equal(string.Empty, wrapper.OuterPortRef);

            // The inner port reference may be a provided-port reference; with both parts set it
            // reads Ctrl.SpeedOut.
            var provided = ElementFactory.Create<IPPortInCompositionInstanceRef>();
            provided.ContextComponentRef.Set(Component("Ctrl"));
            provided.TargetPPortRef.Set(Port<IPPortPrototype>("SpeedOut"));
            connector.InnerPortIref.Set(provided);
            Assert.Equal("Ctrl.SpeedOut", wrapper.InnerPortIref);

            // A required-port reference in the same slot is read the same way, and its missing
            // component becomes the placeholder.
            var required = ElementFactory.Create<IRPortInCompositionInstanceRef>();
            required.TargetRPortRef.Set(Port<IRPortPrototype>("SpeedIn"));
            connector.InnerPortIref.Set(required);
            Assert.Equal("~MissingComponent~.SpeedIn", wrapper.InnerPortIref);

            // A fresh reference with neither part shows both placeholders, not an empty string.
            connector.InnerPortIref.SetNew();
            Assert.Equal("~MissingComponent~.~MissingPort~", wrapper.InnerPortIref);
        }
    }
}
