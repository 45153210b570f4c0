// Stand-in for Internet Explorer automation (the "Microsoft Internet Controls" type library, SHDocVw,
// InternetExplorerMedium), which exists only on Windows. It keeps the navigated address and visibility;
// the print command ends like a finished print job: it raises PrintTemplateTeardown.
using System;

namespace SHDocVw
{
    public enum OLECMDID
    {
        OLECMDID_PRINT = 6
    }

    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DODEFAULT = 0,
        OLECMDEXECOPT_PROMPTUSER = 1,
        OLECMDEXECOPT_DONTPROMPTUSER = 2
    }

    public delegate void DWebBrowserEvents2_PrintTemplateTeardownEventHandler(object pDisp);

    public class InternetExplorerMedium
    {
        public bool Visible { get; set; }

        public string LocationURL { get; private set; }

        public event DWebBrowserEvents2_PrintTemplateTeardownEventHandler PrintTemplateTeardown;

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            LocationURL = URL;
        }

        public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
        {
            if (LocationURL == null)
            {
                throw new System.Runtime.InteropServices.COMException("No document loaded", unchecked((int)0x80040100));
            }
            if (cmdID == OLECMDID.OLECMDID_PRINT && PrintTemplateTeardown != null)
            {
                PrintTemplateTeardown(this);
            }
        }

        public void Quit()
        {
            Visible = false;
            LocationURL = null;
        }
    }
}
