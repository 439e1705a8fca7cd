/*
 * Pairs a parameter data prototype with an instance or shared kind, and turns the pair into an
 * image and strings for short name, data-type name, description and kind name. ParameterElement
 * fixes the pair in its constructor and derives each value from the prototype on every read.
 * ParameterWrapper, built on ElementWrapperBase over that element, passes those values through
 * unchanged under WrapperProperty-marked properties.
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
  /// Immutable pairing: the prototype and kind are set once by the constructor and have private
  /// setters.
  /// </summary>
  public class ParameterElement
  {
    #region TypeKind enumeration
    /// <summary>
    /// TypeName returns these member names as text, so the names double as displayed labels.
    /// </summary>
    public enum TypeKind
    {
      Instance,
      Shared
    }
    #endregion

    /// <summary>
    /// These constants spell the same text as the enum member names that TypeName returns.
    /// </summary>
    public const string INSTANCE = "Instance";
    public const string SHARED = "Shared";

    //----------------------------------------------------------------------------
    public IParameterDataPrototype Parameter
    {
      get;
      private set;
    }

    //----------------------------------------------------------------------------
    public TypeKind Type
    {
      get;
      private set;
    }

    //-------------------------------------------------------------------------
    public System.Windows.Media.ImageSource Image
    {
      get { return Parameter.ActualWpfImage.Source; }
    }

    //-------------------------------------------------------------------------
    public string ShortName
    {
      get
      {
        return Parameter.ShortName.Value;
      }
    }

    //-------------------------------------------------------------------------
    public string DataType
    {
      get
      {
        // A parameter without a type reference yields string.Empty; otherwise the referenced
        // type's short name is returned.
        if (Parameter.TypeTref.Value == null)
        {
          return string.Empty;
        }
        else
        {
          return Parameter.TypeTref.Value.ShortName.Value;
        }
      }
    }

    //------------------------------------------------------------------------
    public string Desc
    {
      get
      {
        return Parameter.SdDescription.Value;
      }
    }

    //-------------------------------------------------------------------------
    public string TypeName
    {
      // Enum.GetName converts the kind to its name; for example, TypeKind.Shared gives "Shared".
      // An undefined numeric value gives null.
      get { return Enum.GetName(typeof(TypeKind), Type); }
    }

    //-------------------------------------------------------------------------
    public ParameterElement(IParameterDataPrototype parameter, TypeKind type)
    {
      // No null check is made, yet every derived property dereferences Parameter, so a non-null
      // prototype is a precondition.
      Parameter = parameter;
      Type = type;
    }
  }

  //----------------------------------------------------------------------------

  public class ParameterWrapper : ElementWrapperBase<ParameterElement>
  {
    //-------------------------------------------------------------------------
    [WrapperProperty(Header = "")]
    public System.Windows.Media.ImageSource Image
    {
      // The wrapper adds no logic of its own; every getter defers to the matching ParameterElement
      // property.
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
    public string Type
    {
      // Exposes the kind as text from TypeName, not as the TypeKind value.
      get { return Element.TypeName; }
    }
  }// class ParameterWrapper
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
