/*
 * Common base for the unmanaged-memory holders, holding only a static flag set to true.
 */
namespace msclr.interop
{
    // base support
    internal class context_node_base
    {
        public context_node_base()
        {
        }

        public static bool _Needs_Context = true;
    }
}
