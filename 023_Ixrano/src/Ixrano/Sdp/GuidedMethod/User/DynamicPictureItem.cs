/*
 * Holds an IO service and a measurement, together with a position and a display name, for one item
 * shown in a picture. Only the IOService and Measurement setters call the inherited
 * NotifyPropertyChanged, so listeners hear about those two changes and not about coordinate or
 * name changes. ToString reports only the IO service.
 */
using System;
using System.Windows;
using System.Linq;
using System.Text;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.Measurement;

namespace Ixrano.Sdp.GuidedMethod.User {
  /**
   * DynamicPictureItem is a class used to contain an IOService for either
   * measurements or labels.
   */
  public class DynamicPictureItem : UserFramework.User.Notifiable {
    private IIOService _ioService;
    private IMeasurement _measurement;
    private int _xCoordinate;
    private int _yCoordinate;
    private String _namePresentation;

    public IIOService IOService {
      get {
        return _ioService;
      }
      set {
        _ioService = value;
        // The string passed must match the property name exactly, or bound listeners will not
        // react to the change.
        NotifyPropertyChanged( "IOService" );
      }
    }

    public IMeasurement Measurement {
      get {
        return _measurement;
      }
      set {
        _measurement = value;
        NotifyPropertyChanged( "Measurement" );
      }
    }

    public int XCoordinate
    {
      get 
      {
        return _xCoordinate;
      }
      set 
      {
          // Unlike IOService and Measurement, the coordinate and name setters raise no change
          // notification.
          this._xCoordinate = value;
      }
    }

    public int YCoordinate
    {
      get 
      {
        return _yCoordinate;
      }
      set 
      {
          this._yCoordinate = value;
      }
    }

    public String NamePresentation
    {
      get 
      {
        return _namePresentation;
      }
      set 
      {
        this._namePresentation = value;
      }
    }

    public override String ToString()
    {
      StringBuilder strBuilder = new StringBuilder();
      strBuilder.Append( "IOService {" );
      // A missing service prints as "IOService {Null}", and the other fields are left out.
      strBuilder.Append( _ioService != null ? _ioService.ToString() : "Null" );
      strBuilder.Append( "}" );

      return strBuilder.ToString();
    }

  }
}
