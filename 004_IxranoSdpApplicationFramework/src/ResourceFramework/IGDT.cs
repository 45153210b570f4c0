namespace Ixrano.Sdp.ResourceFramework
{
    /// <summary>
    /// One named attribute value of a record; the To* readers give null for text that does not
    /// read as that type.
    /// </summary>
    public interface IGDT
    {
        string Name { get; }

        long? ToLong();

        double? ToDouble();

        bool? ToBool();
    }
}
