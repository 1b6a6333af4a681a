using System;
using System.Drawing.Imaging;

namespace RedeyeDetection
{
    public partial class RedeyeRemover : IDisposable
    {
        private ValueType m_peltaviaHandle;
        private int m_hPeltaviaSize;

        public void Dispose()
        {
            Dispose(true);
            // Called after Dispose(true), so if it throws, finalization stays enabled.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the Peltavia handle that the remover holds.
        /// </summary>
        /// <param name="disposing">true when called from Dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            m_peltaviaHandle = null;
            m_hPeltaviaSize = 0;
        }
    }
}
