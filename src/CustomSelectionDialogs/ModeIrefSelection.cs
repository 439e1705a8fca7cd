/*
 * Pairs a mode declaration with a required port and a selection state; instances are compared only
 * by the declaration's SdId.
 */
using System;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl;
using torneTec.SystemDesk.GuiFoundation.Controls.FilteredTreeControl.ViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CustomSelectionDialogs;

public class ModeIrefSelection:IEquatable<ModeIrefSelection>
{
    /// <summary>
    /// A fresh Guid per instance, so two entries for the same declaration are Equal but have
    /// different Ids.
    /// </summary>
    public Guid Id { get; private set; }

    public IModeDeclaration? ModeDeclaration { get; set; }

    public IAbstractRequiredPortPrototype? RPortPrototype { get; set; }

    public bool? IsSelected { get; set; }
    
    public ModeIrefSelection()
    {
        Id = Guid.NewGuid();
    }

    /// <summary>
    /// Compares the SdId strings ordinally. A null declaration on either side, even on both, makes
    /// them unequal, and the port and IsSelected are ignored.
    /// </summary>
    public bool Equals(ModeIrefSelection other)
    {
        if (ModeDeclaration != null && other.ModeDeclaration != null)
            return string.CompareOrdinal(ModeDeclaration.SdId.ToString(), other.ModeDeclaration.SdId.ToString()) == 0;
        return false;
    }
    
    public static ModeIrefSelection Create(IModeDeclaration modeDeclaration, IAbstractRequiredPortPrototype rPortPrototype, bool isSelected=false)
    {
        return new ModeIrefSelection
        {
            ModeDeclaration = modeDeclaration,
            RPortPrototype = rPortPrototype,
            IsSelected = isSelected
        };
    }
}
