/*
 * Moves a reporter through waiting, queued and reporting states, so StartReport accepts a request
 * only while the reporter is idle. Report hands the work to DoReport, and the state returns to
 * waiting when its callback fires, whether or not the report succeeded.
 */
using System;

namespace BrireRel.GameCenter
{
    public abstract class AbsReporter : IReporter
    {
        private ReportState reportState = ReportState.Waiting;

        protected abstract void DoReport(Action<bool> callback);

        void IReporter.Report()
        {
            this.reportState = ReportState.OnReporting;
            this.DoReport(this.OnReported);
        }

        public virtual bool StartReport()
        {
            if (this.reportState != ReportState.Waiting)
            {
                return false;
            }
            this.reportState = ReportState.OnQueue;
            return true;
        }
        void OnReported(bool success)
        {
            this.reportState = ReportState.Waiting;
        }

        private enum ReportState
        {
            Waiting,
            OnReporting,
            OnQueue
        }
    }
}
