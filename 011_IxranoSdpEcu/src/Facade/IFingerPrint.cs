/*
 * Read-only text fields: name, USB key number, application id and version, and access date.
 */
namespace Ixrano.Sdp.Ecu.Facade
{
    public interface IFingerPrint
    {
        string Name { get; }
        string UsbKeyNumber { get; }
        string AppId { get; }
        string AppVerNumber { get; }
        string AccessDate { get; }

        string ToString();

        
    }
}
