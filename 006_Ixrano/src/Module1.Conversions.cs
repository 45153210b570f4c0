using System;

internal partial class Module1
{
    /// <summary>
    /// The std::string text in the thread's ANSI code page, converted as GetWideLength and
    /// ConvertToWide do.
    /// </summary>
    internal static unsafe string MarshalToManaged(sbyte* source, uint count)
    {
        uint size = GetWideLength(source, count);
        char[] buffer = new char[size];
        fixed (char* destination = buffer)
        {
            ConvertToWide(destination, size, source, count);
        }
        return new string(buffer, 0, (int)size - 1);
    }

    /// <summary>
    /// The unit a pin belongs to: the function id and the connector number within it, e.g.
    /// function 3, connector 2 gives "3.2".
    /// </summary>
    internal static string Convert_connectorNo_to_funcUnit(int connectorNo, int functionId)
    {
        return functionId + "." + connectorNo;
    }
}
