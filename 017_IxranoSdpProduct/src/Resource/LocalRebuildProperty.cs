/*
 * Exposes a database node's attributes as strings that are read on first access and then kept. It
 * also builds a SpecifiedPropertyRange over the same node on first access. Some attribute names
 * differ from the property names: Description reads "Explanation", and PhysicalQuantityRef reads
 * "PhysicalQuantity".
 */
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.ResourceFramework;

namespace Ixrano.Sdp.Product.Resource
{
   public class LocalRebuildProperty : ResourceObjectBase
   {

      #region Private fields

      private string _description;
      private string _name;
      private string _namePresentation;
      private string _physicalQuantityRef;
      private SpecifiedPropertyRange _propertyRange;
      private string _reconfig;

      #endregion


      #region Constructors

      internal LocalRebuildProperty( IPLC plc )
         : base( plc )
      {
      }

      #endregion


      #region Public properties

      private string Name
      {
         // Caching uses ??, so an empty string is kept after the first read, but a null result is
         // read again on every access.
         get { return _name ?? ( _name = GetAttributeAsString( "Name" ) ); }
      }

      public string NamePresentation
      {
         get { return _namePresentation ?? ( _namePresentation = GetAttributeAsString( "NamePresentation" ) ); }
      }

      public string Description
      {
         get { return _description ?? ( _description = GetAttributeAsString( "Explanation" ) ); }
      }

      public string PhysicalQuantityRef
      {
         get { return _physicalQuantityRef ?? ( _physicalQuantityRef = GetAttributeAsString( "PhysicalQuantity" ) ); }
      }

      public string Reconfig
      {
         get { return _reconfig ?? ( _reconfig = GetAttributeAsString( "Reconfig" ) ); }
      }

      public SpecifiedPropertyRange SpecifiedPropertyRange
      {
         // The range is built once from the same Plc node that seeds this object.
         get { return _propertyRange ?? ( _propertyRange = new SpecifiedPropertyRange( Plc ) ); }
      }

      #endregion
   }
}
