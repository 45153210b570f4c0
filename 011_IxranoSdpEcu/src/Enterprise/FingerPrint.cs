/*
 * Turns an IcsUserDataBlock into five strings: Name from the block's Section, and four values
 * picked out of its entries by entry name. ToString joins them into one line.
 */
namespace Ixrano.Sdp.Ecu.Enterprise {
    using Ixrano.Sdp.Ecu.Facade;
    using Ixrano.Sdp.ScommWrapper;

    public class FingerPrint : IFingerPrint {
        public string Name { get; set; }
        public string UsbKeyNumber { get; set; }
        public string AppId { get; set; }
        public string AppVerNumber { get; set; }
        public string AccessDate { get; set; }

        public override string ToString() {
            return string.Format("Name:{0} UsbKeyNumber:{1} AppId:{2} AppVerNumber:{3} AccessDate{4}", Name, UsbKeyNumber, AppId, AppVerNumber, AccessDate);
        }

        public FingerPrint(IcsUserDataBlock icsUserDataBlock) {
            if(icsUserDataBlock != null) {
                // Name is the second word only when Section splits on spaces into exactly two
                // parts: "Key 12" gives "12", while "Key 12 B" or a single word keeps the whole
                // Section.
                string[] sections = icsUserDataBlock.Section.Split(' ');
                if(sections.Length == 2)
                    this.Name = icsUserDataBlock.Section.Split(' ')[1];
                else
                    this.Name = icsUserDataBlock.Section;

                // Entries with any other name are ignored, and if a name repeats, the later entry
                // wins. A null block leaves every property null.
                for(int i = 0; i < icsUserDataBlock.Size; i++) {
                    IcsUserData icsUserData = icsUserDataBlock[i];

                    if(icsUserData.Name == "UsbKeyNum")
                        this.UsbKeyNumber = icsUserData.Value;
                    else if(icsUserData.Name == "AppId")
                        this.AppId = icsUserData.Value;
                    else if(icsUserData.Name == "AppVerNum")
                        this.AppVerNumber = icsUserData.Value;
                    else if(icsUserData.Name == "AccDate")
                        this.AccessDate = icsUserData.Value;
                }
            }
        }
    }
}
