/*
 * Checks how MinMaxControlViewModel mirrors and edits the data constraint reference held in an
 * owner's SwDataDefProps. Each test builds a model through ElementFactory and may link a
 * constraint to it. It then builds the view model over that model and reads its fields and command
 * states, or runs its create and clear commands and checks the model.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using Xunit;

namespace SoftwareSystems.Tests.DataConstraints
{
    public class MinMaxControlViewModelTests
    {
        /// <summary>
        /// Every test builds the view model the same way, with a fresh property view model and
        /// false as the last argument, so only that setting is covered.
        /// </summary>
        private static MinMaxControlViewModel Create(IHasSwDataDefProps owner)
        {
            return new MinMaxControlViewModel(owner, ElementFactory.Create<IPropertyViewModel>(), false);
        }

        [Fact]
        public void WithoutDataDefinitionPropertiesOnlyCreateIsOffered()
        {
            var owner = ElementFactory.Create<IHasSwDataDefProps>();
            var viewModel = Create(owner);

            Assert.Null(viewModel.DataConstr);
            Assert.False(viewModel.LimitEnabled);
            Assert.Null(viewModel.Min);
            Assert.Null(viewModel.Max);
            Assert.True(viewModel.CreateDataConstrCommand.CanExecute(null));
            Assert.False(viewModel.ClearDataConstrCommand.CanExecute(null));
            // Building and querying the view model must not create the properties, so the owner
            // still has none.
            Assert.Null(owner.GetSwDataDefProps());
        }

        [Fact]
        public void AReferencedConstraintEnablesTheLimitsClearAndProperties()
        {
            var owner = ElementFactory.Create<IHasSwDataDefProps>();
            var dataConstr = ElementFactory.Create<IDataConstr>();
            dataConstr.ShortName.Set("Speed_DC");
            // CreateOrGetSwDataDefProps makes the properties so that the reference exists before
            // the view model reads it.
            owner.CreateOrGetSwDataDefProps().DataConstrRef.Set(dataConstr);
            var viewModel = Create(owner);

            Assert.Equal("Speed_DC", viewModel.DataConstr);
            Assert.True(viewModel.LimitEnabled);
            // With a constraint linked, Min becomes an empty string instead of the null seen
            // without one.
            Assert.Equal(string.Empty, viewModel.Min);
            // Create is refused while a constraint is linked, which is the reverse of the first
            // test.
            Assert.False(viewModel.CreateDataConstrCommand.CanExecute(null));
            Assert.True(viewModel.ClearDataConstrCommand.CanExecute(null));
            Assert.True(viewModel.PropertiesDataConstrCommand.CanExecute(null));
        }

        [Fact]
        public void ClearDropsTheReferenceAndKeepsTheConstraintUnlessTheAnswerIsYes()
        {
            var owner = ElementFactory.Create<IHasSwDataDefProps>();
            var package = ElementFactory.Create<IARPackage>();
            var dataConstr = ElementFactory.Create<IDataConstr>();
            // The constraint is owned by a package and listed in it, so the test can check that it
            // survives the clear.
            dataConstr.Owner = package;
            package.Elements.Add(dataConstr);
            owner.CreateOrGetSwDataDefProps().DataConstrRef.Set(dataConstr);
            var viewModel = Create(owner);

            // No answer is arranged here; clearing must null the reference, show an empty name and
            // leave the constraint in its package.
            viewModel.ClearDataConstrCommand.Execute(null);

            Assert.Null(owner.GetSwDataDefProps().DataConstrRef.Value);
            Assert.Equal(string.Empty, viewModel.DataConstr);
            Assert.Contains(dataConstr, package.Elements);
        }

        [Fact]
        public void ANewConstraintGoesIntoTheOwnersPackageWhereTheNextCreateFindsIt()
        {
            var package = ElementFactory.Create<IARPackage>();
            var owner = ElementFactory.CreateOwned<IApplicationPrimitiveDataType>(package);
            owner.ShortName.Set("Speed");

            Create(owner).CreateDataConstrCommand.Execute(null);
            IDataConstr made = owner.GetSwDataDefProps().DataConstrRef.Value;
            // The new constraint's name is the owner's short name plus _DC, so Speed gives
            // Speed_DC.
            Assert.Equal("Speed_DC", made.ShortName.Value);
            Assert.Contains(made, package.Elements);

            owner.GetSwDataDefProps().DataConstrRef.Clear();
            // A fresh view model runs create again after the reference is cleared. It must link
            // the constraint already in the package instead of adding a second one.
            Create(owner).CreateDataConstrCommand.Execute(null);
            Assert.Same(made, owner.GetSwDataDefProps().DataConstrRef.Value);
            Assert.Single(package.Elements.OfType<IDataConstr>());
        }
    }
}
