/*
 * Prints a web page through an embedded browser object. printUrl shows the browser, navigates to
 * the address and asks it to print with the print dialog shown. It then blocks until
 * OnPrintTemplateTeardown sets IEReadyState. Dispose(true) passes cleanup to ReleaseResources.
 */
using System;
using System.Windows;
using System.Threading;
using System.ComponentModel;

using SHDocVw;

namespace prn.usr
{
    public partial class HtmlPrinter : IDisposable
    {
        private System.ComponentModel.IContainer components = null;

        private InternetExplorerMedium _mIExplorer = null;

        private bool IEReadyState = false;

        public void printUrl(string url)
        {
            object nullObject = default(object);

            // With no browser object, nothing happens and the call returns at once; a null url
            // throws at ToString.
            if (_mIExplorer != null)
            {
                _mIExplorer.Visible = true;
                _mIExplorer.Navigate(url.ToString(), ref nullObject, ref nullObject, ref nullObject, ref nullObject);

                // sleep 1000!
                Module1.Sleep(1000);
                // The flag is cleared just before printing so that a value left over from an
                // earlier print cannot end this wait early. The if below skips the loop when
                // teardown already arrived during ExecWB.
                IEReadyState = false;
                _mIExplorer.ExecWB(OLECMDID.OLECMDID_PRINT, OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER, ref nullObject, ref nullObject);
                if (!IEReadyState)
                {
                    do
                    {
                        // Queued messages are processed every 100 ms while the thread waits, and
                        // the loop only ends once OnPrintTemplateTeardown sets the flag.
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(100);
                    }
                    while (!IEReadyState);
                }
            }
        }

        private void OnPrintTemplateTeardown(object o)
        {
            IEReadyState = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseResources();
            }

        }
        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
