/*
 * Two small owners, one for a PdfPrinter and one for an HtmlPrinter. Each holds the printer it is
 * given, hands it out through Target, and disposes it when the owner itself is disposed. A null
 * printer is accepted, and Dispose then does nothing.
 */
using System;

namespace msclr
{
    // Some simple wrappers to imitate the behavior of auto_ptr
    internal class PdfPrinterHandle : IDisposable
    {
        private prn.usr.PdfPrinter m_handle;

        public PdfPrinterHandle(prn.usr.PdfPrinter _ptr)
        {
            m_handle = _ptr;
        }

        /// <summary>
        /// Ownership stays with this owner, which still disposes the printer later.
        /// </summary>
        public prn.usr.PdfPrinter Target()
        {
            return m_handle;
        }

        private bool valid()
        {
            return m_handle != null;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the public Dispose() path reaches the printer; with no finalizer declared,
            // Dispose(false) does not touch it.
            if (disposing)
            {
                if (m_handle != null)
                    m_handle.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class HtmlPrinterHandle : IDisposable
    {
        private prn.usr.HtmlPrinter m_handle;

        public HtmlPrinterHandle(prn.usr.HtmlPrinter _ptr)
        {
            m_handle = _ptr;
        }

        public prn.usr.HtmlPrinter Target()
        {
            return m_handle;
        }

        private bool valid()
        {
            return m_handle != null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_handle != null)
                    m_handle.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
