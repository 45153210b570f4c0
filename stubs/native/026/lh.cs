// Stands for the native LogHandler (lh, the C++ half of the LogHandler C++/CLI part, not in the
// commit): opaque declarations of the types the managed halves hold pointers to. Public here once,
// for every part that references LogHandler (026).
namespace lh
{
    public struct ILogHandler { }

    public struct LogHandlerFactory { }

    public struct ScopedLock { }
}
