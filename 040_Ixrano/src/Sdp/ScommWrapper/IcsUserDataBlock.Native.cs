/*
 * Builds a managed view of a native user data block: its section name plus one IcsUserData per
 * native item, each copying its native record when it is constructed.
 */
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsUserDataBlock
    {
        public unsafe IcsUserDataBlock(ICS_UserDataBlock* userDataBlock)
        {
            _userDataBlock = userDataBlock;
            UserDataBlock block = (UserDataBlock)Objects.Get(userDataBlock);
            _name = block.Section;
            // The array size is fixed here, so Size keeps counting only the items the native block
            // held at construction.
            _userDatas = new IcsUserData[block.Items.Count];
            for (int i = 0; i < _userDatas.Length; i++)
                _userDatas[i] = new IcsUserData(Objects.New<ICS_UserData>(block.Items[i]));
        }

        public string Section
        {
            get { return _name; }
        }

        public int Size
        {
            get { return _userDatas.Length; }
        }
    }
}
