/*
 * Source category of an error; NotDefined (-1) is the value UpdateErrorInformation starts from.
 */
namespace Smapi.Errors
{
    public enum ErrorGroup
    {
        NotDefined = -1,
        SCOMM = 0,
        KWP = 1,
        DataBase = 2,
        Application = 3,
        Ecu = 4,
        VCI2 = 5,
        USBKey = 6
    }
}
