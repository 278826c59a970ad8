namespace Dark_Souls_II_Save_Editor
{
    /// <summary>
    /// Carries a job's progress to whoever shows it. The job counts as working from a report
    /// below 100 percent until it reports 100 percent or more.
    /// </summary>
    public class Progressor
    {
        public delegate void ProgressHandler(string message, int percent, long current, long max);

        public event ProgressHandler OnProgress;

        public bool IsWorking { get; private set; }

        public void ReportProgress(string message, int percent, long current, long max)
        {
            IsWorking = percent < 100;
            if (OnProgress != null)
            {
                OnProgress(message, percent, current, max);
            }
        }
    }
}
