using System.Runtime.InteropServices;
using SHDocVw;

namespace prn.usr
{
    public unsafe partial class PdfPrinter
    {
        internal const string PRINTER_NAME = "novaPDF for SDK v7";

        /// <summary>
        /// Starts the hidden browser and opens the novaPDF options. A missing novaPDF printer (or options
        /// that cannot be opened) sets the error flags, and configureForPdfPrintout then does nothing.
        /// </summary>
        public PdfPrinter()
        {
            InitializeComponent();
            _mIExplorer = new InternetExplorerMedium();
            _mIExplorer.PrintTemplateTeardown += OnPrintTemplateTeardown;
            try
            {
                _mobjNovaOptions = new Interop.novapiLib.NovaPdfOptionsClass();
                _mobjNovaOptions.Initialize(PRINTER_NAME, "", "", "");
            }
            catch (COMException ex)
            {
                novaPDFInstallationError = true;
                novaPDFOptionsError = (ex.ErrorCode & 0xFFFF) == ERROR_ACCESS_DENIED;
            }
        }

        private void ReleaseResources()
        {
            if (components != null)
            {
                components.Dispose();
                components = null;
            }
            if (_mIExplorer != null)
            {
                _mIExplorer.PrintTemplateTeardown -= OnPrintTemplateTeardown;
                _mIExplorer.Quit();
                _mIExplorer = null;
            }
            _mobjNovaOptions = null;
        }
    }
}
