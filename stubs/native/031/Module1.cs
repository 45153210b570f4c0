// Stands for the native half of the Print C++/CLI part (prn, not in the commit): the kernel32 Sleep
// that HtmlPrinter calls through Module1, done with Thread.Sleep.
namespace prn.usr
{
    internal static class Module1
    {
        internal static void Sleep(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
    }
}
