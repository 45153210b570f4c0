/*
 * Groups user-data entries and exposes them by position.
 */
namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsUserDataBlock
    {
        /// <summary>
        /// A position outside the array's bounds throws IndexOutOfRangeException.
        /// </summary>
        public IcsUserData this[int pos]
        {
           get
           {
               return _userDatas[pos];
           }
        }

        private unsafe ICS_UserDataBlock* _userDataBlock = null;
        private string _name;
        private IcsUserData[] _userDatas;
    }
}
