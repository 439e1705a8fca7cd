/*
 * Checks the ModeIrefSelections collection of mode and port pairs, and the provider instance
 * reference dialog. The first test looks up entries by mode and port and checks how entries
 * compare. The second builds a composition with two component prototypes of one type, then checks
 * which prototypes and ports the dialog offers and how a preselection sets the focus.
 */
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;
using Xunit;

namespace SoftwareSystems.Tests.SelectionDialogs
{
    public class PortAndModeSelectionTests
    {
        [Fact]
        public void ModeIrefSelectionsFindAnEntryByModeAndPort()
        {
            var mode = ElementFactory.Create<IModeDeclaration>();
            var port = ElementFactory.Create<IRPortPrototype>();
            var otherPort = ElementFactory.Create<IRPortPrototype>();
            var selections = new ModeIrefSelections();
            // Both entries share the mode and differ in the port; the second sits at index 1, so
            // entries keep the order in which they were added.
            selections.CreateAdd(mode, port);
            selections.CreateAdd(mode, otherPort, true);

            Assert.Same(selections[1], selections[mode, otherPort]);
            Assert.True(selections.ContainsModeDeclaration(mode, port));
            Assert.False(selections.ContainsModeDeclaration(ElementFactory.Create<IModeDeclaration>(), port));
            // A null mode or a null port finds no entry and yields null rather than throwing.
            Assert.Null(selections[mode, null]);
            Assert.Null(selections[null, port]);

            // Two entries are equal when they name the same mode, whatever the port; without a mode never.
            Assert.True(selections[0].Equals(selections[1]));
            Assert.False(new ModeIrefSelection().Equals(new ModeIrefSelection()));
        }

        [Fact]
        public void ProviderIrefDialogOffersProvidedPortsOfThePrototypesBelowTheOwner()
        {
            var composition = ElementFactory.Create<ISwComponentType>();
            var type = ElementFactory.Create<ISwComponentType>();
            var pPort = ElementFactory.Create<IPPortPrototype>();
            var prPort = ElementFactory.Create<IPRPortPrototype>();
            type.Ports.Add(pPort);
            type.Ports.Add(ElementFactory.Create<IRPortPrototype>());
            type.Ports.Add(prPort);
            var inside = ElementFactory.Create<ISwComponentPrototype>();
            var second = ElementFactory.Create<ISwComponentPrototype>();
            inside.Owner = composition;
            second.Owner = composition;
            inside.TypeTref.Set(type);
            second.TypeTref.Set(type);

            // This prototype is owned by another component type, and the dialog is expected to
            // leave it out of the list below the composition.
            ElementFactory.Create<ISwComponentPrototype>().Owner = ElementFactory.Create<ISwComponentType>();
            Host.Start();

            // The preselected prototype and port decide which of the two PR port nodes gets the
            // focus, since both prototypes share the type and its ports.
            var dialog = new ProviderIrefSelectionDialog { PreselectedContextComponent = second };
            dialog.FilteredTreeViewModel.SelectedElements.Add(prPort);
            dialog.BuildTree(composition);

            Assert.Equal(new object[] { inside, second }, dialog.FilteredTreeViewModel.Elements.Cast<ReferrableTreeElementViewModel>().Select(node => node.Element));
            ITreeElementViewModel secondNode = dialog.FilteredTreeViewModel.Elements[1];
            // The R port is left out, so only the P port and the PR port are offered.
            Assert.Equal(new object[] { pPort, prPort }, Model.Elements(secondNode));
            Assert.Same(Model.Node(secondNode, prPort), dialog.FilteredTreeViewModel.FocusedElement);
            // BuildTree clears the preselected prototype once it has used it.
            Assert.Null(dialog.PreselectedContextComponent);
            Assert.True(dialog.CanConfirm);
            // Confirming needs the focus on a port; with the focus on a prototype node it is
            // refused.
            dialog.FilteredTreeViewModel.FocusedElement = secondNode;
            Assert.False(dialog.CanConfirm);
        }
    }
}
