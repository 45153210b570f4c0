/*
 * Disposable factory whose CreateInstance returns an ICSCOMMConfiguration.
 */
namespace Smapi.Config
{
    using System;

    public interface ICSCOMMConfigurationFactory : IDisposable
    {
        ICSCOMMConfiguration CreateInstance();
    }
}
