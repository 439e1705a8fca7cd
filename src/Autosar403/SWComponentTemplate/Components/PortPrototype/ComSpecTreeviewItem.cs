/*
 * A tree item that links one element of a port interface (data element, variable, parameter,
 * operation or mode group) to the com spec that a port prototype holds for it. The constructor
 * finds any existing matching com spec, and IsSelected reports whether one exists. When
 * "IsSelected" is raised through OnPropertyChanged, the item toggles: it deletes the existing com
 * spec if deletion is allowed, or creates one. The kind of com spec depends on port direction,
 * interface type and, for sender-receiver, the queued definition read from a delegate. Every
 * property change then runs the optional callback.
 */
using System;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls.FilteredTreeControl.ViewModels;
using torneTec.SystemDesk.Entities.AUTOSAR403.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Communication;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Components;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.Entities.AUTOSAR403.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype
{
    public class ComSpecTreeviewItem : ReferrableTreeElementViewModel
    {
        /// <summary>
        /// Null means the port has no com spec for this element; this field alone drives
        /// IsSelected.
        /// </summary>
        private IBaseElement underlyingElement;

        private readonly IPortPrototype portPrototype;
        private readonly IPortInterface portInterface;
        /// <summary>
        /// Invoked each time a sender-receiver com spec is created, so it gives the queued choice
        /// at that moment, not at construction.
        /// </summary>
        private readonly Func<QueuedDefinition> getQueuedDefinition;
        /// <summary>
        /// May be null; it runs after every property change, not only selection changes.
        /// </summary>
        private readonly Action selectedPropertyChangedCallback;

        /// <summary>
        /// The fields must be assigned before ReferenceUnderlyingElement runs, since the lookup
        /// reads portPrototype and portInterface.
        /// </summary>
        public ComSpecTreeviewItem(IReferrable element, IPortPrototype portPrototype, IPortInterface portInterface, Action selectedPropertyChangedCallback, Func<QueuedDefinition> getQueuedDefinition, bool isReadOnly)
            : base(element)
        {
            this.portPrototype = portPrototype;
            this.portInterface = portInterface;
            this.getQueuedDefinition = getQueuedDefinition;
            this.selectedPropertyChangedCallback = selectedPropertyChangedCallback;
            ReferenceUnderlyingElement();
            this.IsEnabled = !isReadOnly;
        }

        public IBaseElement UnderlyingElement
        {
            get { return underlyingElement; }
        }

        /// <summary>
        /// The getter ignores the base value and reports whether a com spec exists, so the shown
        /// state follows the model even if a create or delete did nothing.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (underlyingElement != null);
            }
            set
            {
                // Only stores the value; the create or delete happens in OnPropertyChanged when
                // "IsSelected" is reported.
                base.IsSelected = value;
            }
        }

        protected override void OnPropertyChanged(string s)
        {
            // Toggles the model: with a com spec present the event means deselect, without one it
            // means select.
            if (s == "IsSelected")
            {
                if (underlyingElement != null)
                {
                    // If CheckDelete refuses, the com spec and the field are kept, so IsSelected
                    // still reads true.
                    if (underlyingElement != null && underlyingElement.CheckDelete())
                    {
                        underlyingElement.Delete();
                        underlyingElement = null;
                    }
                }
                else
                {
                    // If no branch in CreateUnderlyingElement matches, the field stays null and
                    // IsSelected still reads false.
                    CreateUnderlyingElement();
                }
            }
            // Runs after the model change, so listeners and the callback see the updated
            // IsSelected.
            base.OnPropertyChanged(s);
            if (selectedPropertyChangedCallback != null) selectedPropertyChangedCallback();
        }

        /// <summary>
        /// Calls Delete on the field directly, so a com spec must exist; the field keeps its
        /// reference afterwards.
        /// </summary>
        internal void DeleteUnderlyingElement()
        {
            underlyingElement.Delete();
        }

        /// <summary>
        /// Adds one com spec to the port and stores it. Provided ports get sender, NV provide,
        /// parameter provide, server or mode switch sender com specs; required ports get the
        /// matching receiver-side kinds. Example: a required port on a sender-receiver interface
        /// with Queued selected adds a queued receiver com spec whose DataElementRef points at this
        /// element.
        /// </summary>
        internal void CreateUnderlyingElement()
        {
            if (portPrototype is IPPortPrototype)
            {
                IPPortPrototype pp = portPrototype as IPPortPrototype;
                // The queued delegate may be called once here and again in the next branch. If it
                // returns neither NonQueued nor Queued, a sender-receiver interface matches no
                // branch and nothing is created.
                if (portInterface is ISenderReceiverInterface && getQueuedDefinition() == QueuedDefinition.NonQueued)
                {
                    INonqueuedSenderComSpec comSpec = pp.ProvidedComSpecs.AddNewNonqueuedSenderComSpec();
                    // The as cast gives null when Element is not a variable data prototype; the
                    // same holds for the casts in the other branches.
                    comSpec.DataElementRef.Set(this.Element as IVariableDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is ISenderReceiverInterface && getQueuedDefinition() == QueuedDefinition.Queued)
                {
                    IQueuedSenderComSpec comSpec = pp.ProvidedComSpecs.AddNewQueuedSenderComSpec();
                    comSpec.DataElementRef.Set(this.Element as IVariableDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is INvDataInterface)
                {
                    var comSpec = pp.ProvidedComSpecs.AddNewNvProvideComSpec();
                    comSpec.VariableRef.Set(this.Element as IVariableDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is IParameterInterface)
                {
                    var comSpec = pp.ProvidedComSpecs.AddNewParameterProvideComSpec();
                    comSpec.ParameterRef.Set(this.Element as IParameterDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is IClientServerInterface)
                {
                    var comSpec = pp.ProvidedComSpecs.AddNewServerComSpec();
                    comSpec.OperationRef.Set(this.Element as IClientServerOperation);
                    underlyingElement = comSpec;
                }
                else if(portInterface is IModeSwitchInterface)
                {
                    var comSpec = pp.ProvidedComSpecs.AddNewModeSwitchSenderComSpec();
                    comSpec.ModeGroupRef.Set(this.Element as torneTec.SystemDesk.Entities.AUTOSAR403.CommonStructure.ModeDeclaration.IModeDeclarationGroupPrototype);
                    underlyingElement = comSpec;
                }
            }
            else if (portPrototype is IRPortPrototype)
            {
                IRPortPrototype rp = portPrototype as IRPortPrototype;
                if (portInterface is ISenderReceiverInterface && getQueuedDefinition() == QueuedDefinition.NonQueued)
                {
                    INonqueuedReceiverComSpec comSpec = rp.RequiredComSpecs.AddNewNonqueuedReceiverComSpec();
                    comSpec.DataElementRef.Set(this.Element as IVariableDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is ISenderReceiverInterface && getQueuedDefinition() == QueuedDefinition.Queued)
                {
                    IQueuedReceiverComSpec comSpec = rp.RequiredComSpecs.AddNewQueuedReceiverComSpec();
                    comSpec.DataElementRef.Set(this.Element as IVariableDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is INvDataInterface)
                {
                    var comSpec = rp.RequiredComSpecs.AddNewNvRequireComSpec();
                    comSpec.VariableRef.Set(this.Element as IVariableDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is IParameterInterface)
                {
                    var comSpec = rp.RequiredComSpecs.AddNewParameterRequireComSpec();
                    comSpec.ParameterRef.Set(this.Element as IParameterDataPrototype);
                    underlyingElement = comSpec;
                }
                else if (portInterface is IClientServerInterface)
                {
                    var comSpec = rp.RequiredComSpecs.AddNewClientComSpec();
                    comSpec.OperationRef.Set(this.Element as IClientServerOperation);
                    underlyingElement = comSpec;
                }
                else if (portInterface is IModeSwitchInterface)
                {
                    // Unlike the other branches, no reference to this element is set on the mode
                    // switch receiver com spec.
                    var comSpec = rp.RequiredComSpecs.AddNewModeSwitchReceiverComSpec();
                    underlyingElement = comSpec;
                }
            }
        }

        /// <summary>
        /// Finds the existing com spec for this element on the port by comparing SdId of the com
        /// spec's reference with SdId of Element. FirstOrDefault gives the first match when there
        /// are several, and null when there is none.
        /// </summary>
        private void ReferenceUnderlyingElement()
        {
            var activeElementValue = this.Element.ShortName;
            if (activeElementValue != null)
            {
                object retVal = activeElementValue.Value;
            }
            // A port prototype that is neither provided nor required leaves the field null.
            if (portPrototype is IPPortPrototype)
            {
                IPPortPrototype pp = portPrototype as IPPortPrototype;
                if (portInterface is ISenderReceiverInterface)
                {
                    // ISenderComSpec matches queued and nonqueued sender com specs alike, so an
                    // existing spec is found whichever queued definition is currently chosen.
                    underlyingElement = pp.ProvidedComSpecs.OfType<ISenderComSpec>().Where(
                        x => x.DataElementRef.Value != null &&
                             x.DataElementRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is INvDataInterface)
                {
                    underlyingElement = pp.ProvidedComSpecs.OfType<INvProvideComSpec>().Where(
                        x => x.VariableRef.Value != null &&
                             x.VariableRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is IParameterInterface)
                {
                    underlyingElement = pp.ProvidedComSpecs.OfType<IParameterProvideComSpec>().Where(
                        x => x.ParameterRef.Value != null &&
                             x.ParameterRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is IClientServerInterface)
                {
                    // Server com specs are matched through OperationRef, so each client-server
                    // operation maps to at most one tracked com spec.
                    underlyingElement = pp.ProvidedComSpecs.OfType<IServerComSpec>().Where(
                        x => x.OperationRef.Value != null &&
                             x.OperationRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is IModeSwitchInterface)
                {
                    underlyingElement = pp.ProvidedComSpecs.OfType<IModeSwitchSenderComSpec>().Where(
                        x => x.ModeGroupRef.Value != null &&
                             x.ModeGroupRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
            }
            else if (portPrototype is IRPortPrototype)
            {
                IRPortPrototype rp = portPrototype as IRPortPrototype;
                if (portInterface is ISenderReceiverInterface)
                {
                    // Receiver com specs with no DataElementRef value are skipped by the null
                    // check before SdId is compared.
                    underlyingElement = rp.RequiredComSpecs.OfType<IReceiverComSpec>().Where(
                        x => x.DataElementRef.Value != null &&
                             x.DataElementRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is INvDataInterface)
                {
                    underlyingElement = rp.RequiredComSpecs.OfType<INvRequireComSpec>().Where(
                        x => x.VariableRef.Value != null &&
                             x.VariableRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is IParameterInterface)
                {
                    underlyingElement = rp.RequiredComSpecs.OfType<IParameterRequireComSpec>().Where(
                        x => x.ParameterRef.Value != null &&
                             x.ParameterRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is IClientServerInterface)
                {
                    underlyingElement = rp.RequiredComSpecs.OfType<IClientComSpec>().Where(
                        x => x.OperationRef.Value != null &&
                             x.OperationRef.Value.SdId == this.Element.SdId).FirstOrDefault();
                }
                else if (portInterface is IModeSwitchInterface)
                {
                    // No element reference is compared here: the first mode switch receiver com
                    // spec on the port is taken, so every mode group item on a required port
                    // reports the same com spec.
                    underlyingElement = rp.RequiredComSpecs.OfType<IModeSwitchReceiverComSpec>().FirstOrDefault();
                }
            }
        }
    }
}
