// Stands for the native classes of part 023's C++ half that sit in the managed namespace (not in
// the commit): the native functor behind Functor and the IO record listener behind
// IORecordSessionHandler. Layouts follow Module1: a vtable word, then the GCHandle of the managed
// object at offset 4.
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.GuidedMethod.User.Native
{
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct Functor
    {
        private int _vfptr;
        public int _ref;

        /// <summary>Frees the native functor's memory (its handle is released by the caller).</summary>
        internal static void Delete(Functor* functor)
        {
            Module1.delete(functor);
        }
    }
}

namespace Ixrano.Sdp.GuidedMethod.User
{
    internal struct IORecordListener { }
}
