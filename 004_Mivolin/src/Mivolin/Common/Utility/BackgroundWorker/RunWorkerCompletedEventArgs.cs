/*
 * Carries the outcome of a background job to a completion handler: its result, any exception and a
 * cancelled flag, all set in the constructor and exposed read-only.
 */
using System;

namespace Mivolin.Common.Utility.BackgroundWorker
{
    [CoverageEx]
    public class RunWorkerCompletedEventArgs : EventArgs
    {
        readonly bool mCancelled;
        readonly Exception mError;
        readonly object mResult;

        public RunWorkerCompletedEventArgs(object aResult, Exception aError, bool aCancelled)
        {
            mResult = aResult;
            mError = aError;
            mCancelled = aCancelled;
        }

        public bool Cancelled { get { return mCancelled; } }
        public Exception Error { get { return mError; } }
        public object Result { get { return mResult; } }
    }
}
