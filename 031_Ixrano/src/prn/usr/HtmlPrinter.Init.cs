/*
 * Creates the hidden Internet Explorer instance the printer uses and hooks its print-template
 * teardown event. ReleaseResources later unhooks that handler, then quits the browser.
 */
using SHDocVw;

namespace prn.usr
{
    public partial class HtmlPrinter
    {
        /// <summary>
        /// Starts the hidden browser that printUrl prints through.
        /// </summary>
        public HtmlPrinter()
        {
            InitializeComponent();
            _mIExplorer = new InternetExplorerMedium();
            _mIExplorer.PrintTemplateTeardown += OnPrintTemplateTeardown;
        }

        private void ReleaseResources()
        {
            if (components != null)
            {
                components.Dispose();
                // Nulling each field after releasing it makes a repeated call do nothing.
                components = null;
            }
            if (_mIExplorer != null)
            {
                _mIExplorer.PrintTemplateTeardown -= OnPrintTemplateTeardown;
                _mIExplorer.Quit();
                _mIExplorer = null;
            }
        }
    }
}
