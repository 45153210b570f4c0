/*
 * Prepares a PDF printer's options so the next print is written without a save prompt to a given
 * folder and file name. configureForPdfPrintout makes the default profile active and then sets
 * each option on that profile. It is skipped when novaPDFInstallationError is set. The browser
 * wait flag and teardown handler follow the same pattern as in HtmlPrinter.
 */
using System;
using System.Windows;
using prn.Globals;
using SHDocVw;
using System.ComponentModel;

namespace prn.usr
{
    public unsafe partial class PdfPrinter : IDisposable
    {
        static int PROFILE_IS_PUBLIC = 0;
        /// <summary>
        /// These match the Win32 error codes of the same names.
        /// </summary>
        static int ERROR_FILE_NOT_FOUND = 2;
        static int ERROR_ACCESS_DENIED = 5;

        private System.ComponentModel.IContainer components = null;

        private InternetExplorerMedium _mIExplorer = null;

        private Interop.novapiLib.NovaPdfOptionsClass _mobjNovaOptions = null;

        private String defPrinter;

        private bool IEReadyState = false;

        private bool novaPDFInstallationError = false;
        private bool novaPDFOptionsError      = false;

        /// <summary>
        /// path and name must point to null-terminated character strings; each is copied into a
        /// managed string up to the first null character.
        /// </summary>
        public void configureForPdfPrintout(char* path, char* name)
        {
            
            if (novaPDFInstallationError == false)
            {
                String activeProfile = NovaOptions.PDF_DEFAULT_PROFILE_NAME;
                String folder = new String(path);
                String filename = new String(name);

                // The profile is made active before its options are set, and every setter names
                // the same profile with PROFILE_IS_PUBLIC (0).
                _mobjNovaOptions.SetActiveProfile2(activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionLong2(NovaOptions.NOVAPDF_SAVE_PROMPT, 0, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionString2(NovaOptions.NOVAPDF_SAVE_FOLDER, folder, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionString2(NovaOptions.NOVAPDF_SAVE_FILE, filename, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionLong2(NovaOptions.NOVAPDF_USE_TEXT_COMPRESSION, 1, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionLong2(NovaOptions.NOVAPDF_URL_ANALIZE, 1, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionLong2(NovaOptions.NOVAPDF_EMBED_ALL_FONTS, 1, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionLong2(NovaOptions.NOVAPDF_ACTION_OPEN_DOCUMENT, 0, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.SetOptionLong2(NovaOptions.NOVAPDF_SAVE_CONFLICT_STRATEGY, NovaOptions.FILE_CONFLICT_STRATEGY_AUTONUMBER_NEW, activeProfile, PROFILE_IS_PUBLIC);
                _mobjNovaOptions.LicenseApplication("IEXPLORE.EXE");
                _mobjNovaOptions.LicenseApplication("SPLWOW64.EXE");
            }
        }

        private void OnPrintTemplateTeardown(object o)
        {
            IEReadyState = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            novaPDFInstallationError = false;
            novaPDFOptionsError = false;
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
