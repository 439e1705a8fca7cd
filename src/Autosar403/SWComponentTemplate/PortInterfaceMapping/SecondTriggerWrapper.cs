/*
 * Binds the second side of a trigger mapping to a dialog editor. The getter shows the current
 * second trigger reference as text. The setter takes a ShortNameAdapter picked from Elements and
 * stores its entity, and a delete command clears the reference. After each change the owning
 * mapping's owner refreshes its unmapped elements and wrenches. ShortNameAdapter wraps a
 * referrable so that a list shows only its short name.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping;

using global::torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.TriggerDeclaration;
using global::torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using global::torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using global::torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using global::torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using global::torneTec.SystemDesk.GuiFoundation.Helper;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Second Trigger Wrapper
/// </summary>
public class SecondTriggerWrapper : IDisposable
{
    /// <summary>
    /// The Trigger MappingWrapper
    /// </summary>
    private readonly TriggerMappingWrapper owner;

    private RelayCommand deleteElementCommand;

    public SecondTriggerWrapper(TriggerMappingWrapper owner) => this.owner = owner;

    public object EditValue
    {
        get => this.owner.Element.SecondTriggerRef.AUTOSARReference.TargetToString();
        set
        {
            // Only an adapter whose entity differs from the current target is written; any other
            // value, or the same trigger again, is ignored and triggers no refresh.
            if (value is ShortNameAdapter adapter &&
                adapter.Entity != ((IPropertyDescriptor<ITrigger>)this.owner.Element.SecondTriggerRef).Value)
            {
                // set the new SecondTriggerRef
                _ = this.owner.Element.SecondTriggerRef.Set(
                    (ITrigger)adapter.Entity);
                this.owner.GetOwner().RefreshUnmappedElements();
                this.owner.GetOwner().RefreshWrenches();
            }
        }
    }

    public IEnumerable<object> Elements => this.owner.ThisOwner().SecondInterfaceFilterElements;

    /// <summary>
    /// The command is built on first access and then reused; it can run only while the reference's
    /// access error kind is anything but Unset.
    /// </summary>
    public RelayCommand DeleteElementCommand => this.deleteElementCommand ??= new(
            a =>
        {
            ((IPropertyDescriptor<ITrigger>)this.owner.Element.SecondTriggerRef).Clear();
            this.owner.GetOwner().RefreshUnmappedElements();
            this.owner.GetOwner().RefreshWrenches();
            // Raising "SecondElement" on the owner tells bindings to read the cleared value again.
            this.owner.OnPropertyChanged("SecondElement");
        },
            b => this.owner.Element.SecondTriggerRef.AUTOSARReference.AccessError != global::torneTec.SystemDesk.DomainModel.EntityFoundation.Core.ORTargetAccessErrorKind.Unset);

    public void Dispose()
    {
        // Clearing the field means a later access builds a fresh command.
        this.deleteElementCommand?.Dispose();
        this.deleteElementCommand = null;
    }
}

/// <summary>
/// A wrapper to deliver only the entity's ShortName on ToString()
/// </summary>
public class ShortNameAdapter
{
    public IReferrable Entity { get; }

    internal ShortNameAdapter(IReferrable element) => this.Entity = element;

    /// <summary>
    /// List controls call ToString, so they show the bare short name.
    /// </summary>
    public override string ToString() => this.Entity.ShortName.Value;
}
