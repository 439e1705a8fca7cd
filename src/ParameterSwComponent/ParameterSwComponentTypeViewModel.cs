/*
 * Backs the property dialog of an IParameterSwComponentType and exposes its ports as a grid
 * collection that is built the first time Ports is read. The grid adds P-ports or R-ports and
 * removes ports through the entity's Ports collection, and it follows that collection's
 * CollectionChanged events. BeforeClosingDialog detaches that subscription and drops the grid.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.AutosarCommon;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.ParameterSwComponent
{
    [EntityTypeAttributeWPF(typeof(IParameterSwComponentType))]
    public class ParameterSwComponentTypeViewModel : NamedEntityPropertyViewModel<IParameterSwComponentType, ParameterSwComponentTypeView>
    {
        #region [fields]
        private MultiGridCollectionViewModel<IPortPrototype, PortWrapper> ports;
        #endregion

        public ParameterSwComponentTypeViewModel()
        {
            // Sets fixed numeric identifiers on the base view model for this dialog.
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 960;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        #region [properties]
        public MultiGridCollectionViewModel<IPortPrototype, PortWrapper> Ports
        {
            get
            {
                if (this.ports == null)
                {
                    // Menu labels map to factory callbacks that ignore their type argument and add
                    // a port of a fixed kind; removal reports the result of TryRemove.
                    this.ports = new MultiGridCollectionViewModel<IPortPrototype, PortWrapper>(
                        this.Element.Ports,
                        new Dictionary<string, MultiGridCollectionViewModel<IPortPrototype, PortWrapper>.AddNewElement>
                            {
                                { Resources.MenuItemPPort, type => { return this.Element.Ports.AddNewPPortPrototype(); } },
                                { Resources.MenuItemRPort, type => { return this.Element.Ports.AddNewRPortPrototype(); } }
                            },
                        item => { return this.Element.Ports.TryRemove(item); });
                    ((INotifyCollectionChanged)this.Element.Ports).CollectionChanged += this.ports.OnCollectionChanged;
                }
                return this.ports;
            }
        }
        #endregion

        #region [methods]

        public override void BeforeClosingDialog()
        {
            // The subscription exists only if Ports was read; clearing the field afterwards makes
            // a later read build a fresh grid and subscribe again.
            if (this.ports != null)
            {
                ((INotifyCollectionChanged)this.Element.Ports).CollectionChanged -= this.ports.OnCollectionChanged;
            }
            this.ports = null;
            base.BeforeClosingDialog();
        }

        #endregion
    }
}
