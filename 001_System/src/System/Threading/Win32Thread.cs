/*
 * Runs a callback on a native thread made with CreateThread. Start stores the argument and creates
 * the thread, which hands the start delegate back to ThreadProc, and ThreadProc invokes it with
 * m_arg. Dispose ends the thread through AbortThread.
 */
using System;
using System.Runtime.InteropServices;

namespace System.Threading
{
    [ComVisible(false)]
    public class Win32Thread:IDisposable
    {
        Win32Threadcallback m_ThreadProc;
        Win32ThreadStart m_callbackProc;
        int m_threadId;
        int m_threadHandle;

        object m_arg = null;
        
        public Win32Thread(Win32ThreadStart ThreadProc)
        {
            m_callbackProc = ThreadProc;
        }
        public bool Start(object param)
        {
            m_arg = param;
            // Kept in a field so the delegate is not collected while native code still holds its
            // function pointer.
            m_ThreadProc = new Win32Threadcallback(ThreadProc);
            m_threadHandle = NativeCode.CreateThread(null, 0, m_ThreadProc, m_callbackProc, 0, out m_threadId);
            return true;
        }
        void ThreadProc(Win32ThreadStart o)
        {
            o.Invoke(m_arg);
        }

        #region IDisposable Members
        public void Dispose()
        {
            NativeCode.AbortThread(m_threadHandle);

        }

        #endregion
    }
}
