/*
 * Exposes one process-wide string-to-int dictionary through a static field.
 */
using System.Collections.Generic;
using System.Windows;

internal class SharedLookup
{
    internal static Dictionary<string, int> Entries;
}
