/*
 * Gives an enumeration's name and its value and text arrays.
 */
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsEnum
    {
        private EnumDef Native
        {
            get { unsafe { return (EnumDef)Objects.Get(_icsEnum); } }
        }

        public string EnumName
        {
            get { return Native.Name; }
        }

        public void GetEnumData(out int[] values, out string[] texts)
        {
            // Both arrays are cloned, so the caller can change its copies without altering the
            // definition.
            values = (int[])Native.Values.Clone();
            texts = (string[])Native.Texts.Clone();
        }
    }
}
