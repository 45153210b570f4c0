// Stand-in for the native functions of 040 ScommWrapper's C++ half (Module1), not the product's code.
using System;
using System.Runtime.InteropServices;
using ScommNative;

internal static unsafe class Module1
{
    /// <summary>Frees a native buffer (delete[]); buffers here come from the global heap.</summary>
    internal static void alr(void* buffer)
    {
        Marshal.FreeHGlobal(new IntPtr(buffer));
    }

    internal static ICS_LicenseHandlerFactory* GetLicenseHandlerFactory()
    {
        return Objects.New<ICS_LicenseHandlerFactory>(ProductFactory.Instance.LicenseHandler);
    }

    /// <summary>The stand-in library has no SCOMM configuration handler.</summary>
    internal static ICS_SCOMMConfigurationHandlerFactory* GetSCOMMConfigurationHandlerFactory()
    {
        return null;
    }
}
