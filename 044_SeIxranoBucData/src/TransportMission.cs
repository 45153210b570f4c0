/*
 * Serializable transport mission type that declares no fields or methods.
 */
using System;

namespace Se.Ixrano.Buc.Data
{
    [Serializable]
    public class TransportMission
    {
    }
}
