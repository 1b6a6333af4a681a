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
    }
}
