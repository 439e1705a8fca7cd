/*
 * Pairs a variable data prototype with an explicit or implicit access kind, and turns the pair
 * into an image plus flat strings: short name, data-type name, description and access name.
 * InterrunnableVariableElement holds the pair, which is fixed at construction, and computes each
 * value from the prototype whenever it is read. InterrunnableVariableWrapper is built on
 * ElementWrapperBase over that element and only forwards each value through WrapperProperty-marked
 * properties. No value is cached, so every read goes back to the prototype's descriptors.
 */
using System;

using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
  /// <summary>
  /// Holds one prototype and its access kind. Both have private setters and are assigned only in
  /// the constructor, so an element never switches to another prototype or kind.
  /// </summary>
  public class InterrunnableVariableElement
  {
    #region AccessKind enumeration

    /// <summary>
    /// AccessName shows these member names as text, so renaming a member also changes what is
    /// displayed.
    /// </summary>
    public enum AccessKind
    {
      Explicit,
      Implicit
    }

    #endregion

    /// <summary>
    /// These strings match the enum member names that AccessName produces, so keep the two in step
    /// if either is renamed.
    /// </summary>
    public const string EXPLICIT = "Explicit";
    public const string IMPLICIT = "Implicit";

    //-------------------------------------------------------------------------
    public IVariableDataPrototype InterrunnableVariable
    {
      get;
      private set;
    }

    //----------------------------------------------------------------------------
    public InterrunnableVariableElement.AccessKind Access
    {
      get;
      private set;
    }

    //-------------------------------------------------------------------------
    public System.Windows.Media.ImageSource Image
    {
      get { return InterrunnableVariable.ActualWpfImage.Source; }
    }

    //-------------------------------------------------------------------------
    public string ShortName
    {
      get
      {
        return InterrunnableVariable.ShortName.Value;
      }
    }

    //-------------------------------------------------------------------------
    public string DataType
    {
      get
      {
        // An unset type reference gives string.Empty rather than a dereference failure; a set one
        // gives the referenced type's short name.
        if (InterrunnableVariable.TypeTref.Value == null)
        {
          return string.Empty;
        }
        else
        {
          return InterrunnableVariable.TypeTref.Value.ShortName.Value;
        }
      }
    }

    //-------------------------------------------------------------------------
    public string Desc
    {
      get
      {
        return InterrunnableVariable.SdDescription.Value;
      }
    }

    //-------------------------------------------------------------------------
    public string AccessName
    {
      // Enum.GetName maps the stored value to its member name; for example, AccessKind.Implicit
      // gives "Implicit". An integer cast to AccessKind that matches no member would give null.
      get { return Enum.GetName(typeof(AccessKind), Access); }
    }

    //-------------------------------------------------------------------------
    public InterrunnableVariableElement(IVariableDataPrototype interrunnableVariable, AccessKind access)
    {
      // Neither argument is checked. Every getter above dereferences the prototype, so callers
      // must pass a non-null one.
      InterrunnableVariable = interrunnableVariable;
      Access = access;
    }
  }

  //----------------------------------------------------------------------------

  public class InterrunnableVariableWrapper : ElementWrapperBase<InterrunnableVariableElement>
  {
    //------------------------------------------------------------------------
    [WrapperProperty(Header = "")]
    public System.Windows.Media.ImageSource Image
    {
      // Each wrapper property only forwards to Element, so all null handling and formatting lives
      // in InterrunnableVariableElement.
      get { return Element.Image; }
    }

    //-------------------------------------------------------------------------
    [WrapperProperty]
    public string ShortName
    {
      get { return Element.ShortName; }
    }

    //-------------------------------------------------------------------------
    [WrapperProperty(Header = "Data Type")]
    public string DataType
    {
      get { return Element.DataType; }
    }

    //-------------------------------------------------------------------------
    [WrapperProperty]
    public string Desc
    {
      get
      {
        return Element.Desc;
      }
    }

    //-------------------------------------------------------------------------
    [WrapperProperty]
    public string Access
    {
      // Exposes the access kind as its name string from AccessName rather than as the enum value.
      get { return Element.AccessName; }
    }
  }// class InterrunnableVariableWrapper
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
