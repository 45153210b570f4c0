// Stands for the native ecu interface headers (C++ half of part 010, not in the commit): the enums
// nested in ecu::IDtc and ecu::IServer that the decompiled Module1 casts its words to.
namespace ecu
{
    public partial struct IDtc
    {
        public enum Status
        {
        }
    }

    public partial struct IServer
    {
        public enum Consistent
        {
        }
    }
}
