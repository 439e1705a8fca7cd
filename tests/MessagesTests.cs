using System.Linq;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Enumerations;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests
{
    public class MessagesTests
    {
        [Fact]
        public void AMessageKeepsItsNumberSeverityAndParametersInOrder()
        {
            RawMessage message = SoftwareSystemsMessages.ParseValueTableValueError(3, 4, "not a number");

            Assert.Equal(1025, message.MessageNumber);
            Assert.Equal(Severity.Error, message.Severity);
            Assert.Equal(new object[] { 3, 4, "not a number" }, message.Parameters.Select(parameter => parameter.Text));
        }

        [Fact]
        public void TheDeleteDataConstrQuestionLinksTheConstraintByName()
        {
            var constraint = ElementFactory.Create<IIdentifiable>();
            constraint.ShortName.Set("Limits");

            RawMessage message = SoftwareSystemsMessages.DeleteDataConstrQuestion(constraint);

            MessageHelper.ParameterLinkItem parameter = Assert.Single(message.Parameters);
            Assert.Equal(LinkType.Entity, parameter.LinkType);
            Assert.Same(constraint, parameter.Link);
            Assert.Equal("Limits", parameter.Text);
        }
    }
}
