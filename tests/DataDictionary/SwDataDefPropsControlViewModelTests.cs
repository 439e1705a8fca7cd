/*
 * Checks SwDataDefPropsControlViewModel against owners built through ElementFactory. Its fields
 * are enabled before any properties exist, and the first edit creates them. An invalid value
 * refuses text that is not a number, and a CseCode of int.MaxValue removes the refresh timing.
 * Clearing a sub-element deletes it, and the CompuMethod shown and cleared is the data type's own.
 * Each test reads or writes the view model and then checks the model beneath it.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.ComputationMethod;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.DataDictionary
{
    public class SwDataDefPropsControlViewModelTests
    {
        private static SwDataDefPropsControlViewModel Create(IHasSwDataDefProps owner)
        {
            return new SwDataDefPropsControlViewModel(owner, ElementFactory.Create<IPropertyViewModel>());
        }

        [Fact]
        public void FieldsAndCreateButtonsOfWhatThePropertiesHoldStartEnabledAndTheFirstEditMakesThem()
        {
            var owner = ElementFactory.Create<IHasSwDataDefProps>();
            var viewModel = Create(owner);
            // The owner has no properties yet, but the field and the create button are already
            // enabled.
            Assert.True(viewModel.IsEnabledDisplayFormat);
            Assert.True(viewModel.CanCreateSwBitRepresentation);

            viewModel.DisplayFormat = "%5.2f";

            // Setting the format created the properties, and the value reads back through both the
            // model and the view model.
            Assert.Equal("%5.2f", owner.GetSwDataDefProps().DisplayFormat.Value);
            Assert.Equal("%5.2f", viewModel.DisplayFormat);
            Assert.True(viewModel.IsEnabledDisplayFormat);
        }

        [Fact]
        public void AnInvalidValueTypedAsANumberRefusesTextAndIsWhereTheDataTypeReadsIt()
        {
            var owner = ElementFactory.Create<IApplicationPrimitiveDataType>();
            var viewModel = Create(owner);

            viewModel.InvalidValue = "255";
            // The second value is not a number, so it is refused and the earlier 255 stays.
            viewModel.InvalidValue = "none";

            Assert.Equal("255", viewModel.InvalidValue);
            // The value lands on the data type's own InvalidValue as a numerical value
            // specification.
            Assert.IsAssignableFrom<INumericalValueSpecification>(owner.InvalidValue);
        }

        [Fact]
        public void CseCodeMaxValueRemovesTheRefreshTiming()
        {
            var owner = ElementFactory.Create<IHasSwDataDefProps>();
            var content = owner.CreateOrGetSwDataDefProps();
            content.SwRefreshTiming.SetNew().CseCode.Set(5u);
            var viewModel = Create(owner);
            Assert.Equal(5u, viewModel.CseCode);

            // Writing int.MaxValue removes the refresh timing that held 5, so CseCode then reads
            // null.
            viewModel.CseCode = int.MaxValue;

            Assert.Null(content.SwRefreshTiming.Value);
            Assert.Null(viewModel.CseCode);
        }

        [Fact]
        public void ClearingASubElementDeletesIt()
        {
            var owner = ElementFactory.Create<IHasSwDataDefProps>();
            var bitRepresentation = owner.CreateOrGetSwDataDefProps().SwBitRepresentation.SetNew();
            var viewModel = Create(owner);

            viewModel.ClearCommandSwBitRepresentation.Execute(null);

            // Clearing deletes the sub-element itself, not only the link to it.
            Assert.True(bitRepresentation.IsDeleted);
            Assert.Null(owner.GetSwDataDefProps().SwBitRepresentation.Value);
            Assert.Equal(string.Empty, viewModel.SwBitRepresentation);
        }

        [Fact]
        public void AnExistingSubElementIsShownByItsPropertyNameAndCannotBeCreatedAgain()
        {
            var owner = ElementFactory.Create<IHasSwDataDefProps>();
            var viewModel = Create(owner);
            Assert.Equal(string.Empty, viewModel.SwBitRepresentation);

            // The sub-element is added after the view model is built, so these checks need the
            // view model to reflect later model changes.
            owner.CreateOrGetSwDataDefProps().SwBitRepresentation.SetNew();

            // The field shows the text SwBitRepresentation rather than a name of the element.
            Assert.Equal("SwBitRepresentation", viewModel.SwBitRepresentation);
            Assert.True(viewModel.HasSwBitRepresentation);
            Assert.False(viewModel.CanCreateSwBitRepresentation);
        }

        [Fact]
        public void TheCompuMethodADataTypeIsGivenIsTheOneItsPropertiesShowAndClear()
        {
            var type = ElementFactory.Create<IApplicationPrimitiveDataType>();
            var compuMethod = ElementFactory.Create<ICompuMethod>();
            compuMethod.ShortName.Set("Linear");
            var viewModel = Create(type);

            // The CompuMethod is set on the type after the view model exists. Clearing through the
            // view model must then remove it from the type.
            type.TrySetCompuMethod(compuMethod);
            Assert.Equal("Linear", viewModel.CompuMethod);

            viewModel.ClearCommandCompuMethod.Execute(null);
            Assert.Equal(string.Empty, viewModel.CompuMethod);
            Assert.Null(type.CompuMethod);
        }
    }
}
