/*
 * View model for the port interface mapping set dialog. It exposes the set's mappings as a
 * multi-grid collection. That collection is built on first access, together with one add command
 * for each mapping kind, and is kept in sync with the domain collection through its
 * CollectionChanged event.
 */
using System.Collections.Generic;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// Binds this view model to IPortInterfaceMappingSet entities and requires the Base license
    /// type.
    /// </summary>
    [EntityType(typeof(IPortInterfaceMappingSet))]
    [License(torneTec.SystemDesk.Components.LicenseType.Base)]
    public class PortInterfaceMappingSetViewModel : NamedEntityPropertyViewModel<IPortInterfaceMappingSet, PortInterfaceMappingSetView>
    {
        /// <summary>
        /// Built lazily by the PortInterfaceMappings getter. It stays null until the view first
        /// reads that property.
        /// </summary>
        protected MultiGridCollectionViewModel<IPortInterfaceMapping, PortInterfaceMappingWrapper>
            portInterfaceMappings;

        /// <summary>
        /// Sets fixed module and context identifiers used by the base class.
        /// </summary>
        public PortInterfaceMappingSetViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 230;

            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        public MultiGridCollectionViewModel<IPortInterfaceMapping, PortInterfaceMappingWrapper>
            PortInterfaceMappings
        {
            get
            {
                if (portInterfaceMappings == null)
                {
                    // The keys are localized labels, and each value creates one kind of mapping in
                    // the set. Two resources with the same text would make Add throw.
                    IDictionary<string, MultiGridCollectionViewModel<IPortInterfaceMapping, PortInterfaceMappingWrapper>.
                        AddNewElementDelegate> addCommands
                            = new Dictionary<string, MultiGridCollectionViewModel<IPortInterfaceMapping,
                                PortInterfaceMappingWrapper>.AddNewElementDelegate>();

                    // The type argument is ignored; each label always creates its own mapping
                    // kind.
                    addCommands.Add(Properties.Resources.ClientServerInterfaceMappingLabel, type =>
                    {
                        return Element.PortInterfaceMappings.AddNewClientServerInterfaceMapping();
                    });

                    addCommands.Add(Properties.Resources.ModeInterfaceMappingLable, type =>
                    {
                        return Element.PortInterfaceMappings.AddNewModeInterfaceMapping();
                    });

                    addCommands.Add(Properties.Resources.TriggerInterfaceMappingLabel, type =>
                    {
                        return Element.PortInterfaceMappings.AddNewTriggerInterfaceMapping();
                    });

                    addCommands.Add(Properties.Resources.VariableandParameterInterfaceMappingLabel, type =>
                    {
                        return Element.PortInterfaceMappings.AddNewVariableAndParameterInterfaceMapping();
                    });

                    portInterfaceMappings = new MultiGridCollectionViewModel<IPortInterfaceMapping, PortInterfaceMappingWrapper>(
                        Element.PortInterfaceMappings, addCommands, this);
                    // Without this subscription, mappings added or removed outside the grid would
                    // not appear in it. The handler is attached only once, because this block runs
                    // only while the field is null.
                    Element.PortInterfaceMappings.CollectionChanged +=
                        portInterfaceMappings.OnCollectionChanged;
                }

                return portInterfaceMappings;
            }
        }
    }
}
