/*
 * Counts down an exam once per second on the Xamarin.Forms timer. On each counted tick it raises
 * Notify with the remaining time as text, and when the count reaches zero it raises ExamStop.
 * Start sets the count and begins ticking. Pause and Resume only gate the decrement, while Stop
 * ends the timer at its next tick.
 */
using System;
using Xamarin.Forms;

namespace DrivingTest.Utility
{
    public delegate void NotifyEventHandler(object sender, NotifyEventArgs e);
    public delegate void ExamStopEventHanler(object sender, EventArgs e);

    public class ExamTimer
    {
        private int remainSeconds;
        private bool isPause;
        private bool isStop;

        public event NotifyEventHandler Notify;
        public event ExamStopEventHanler ExamStop;

        public ExamTimer()
        {

        }

        public void Start(int totalSeconds)
        {
            remainSeconds = totalSeconds;
            isStop = false;
            isPause = false;
            // Device.StartTimer calls this every second for as long as it returns true. A paused
            // tick skips counting and notifying but keeps the timer running.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (!isPause)
                {
                    // The count drops before the text is built, so Start(60) first reports 59
                    // seconds.
                    remainSeconds--;

                    // Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, padded to
                    // 01:02:05. Below one hour only minutes and seconds are used: 59 seconds gives
                    // 00:59.
                    TimeSpan t = new TimeSpan(0, 0, 0, remainSeconds);
                    string format = string.Empty;
                    if (t.Hours > 0)
                    {
                        format = string.Format(@"{0}:{1}:{2}", t.Hours.ToString().PadLeft(2, '0'), t.Minutes.ToString().PadLeft(2, '0'), t.Seconds.ToString().PadLeft(2, '0'));
                    }
                    else
                    {
                        format = string.Format(@"{0}:{1}", t.Minutes.ToString().PadLeft(2, '0'), t.Seconds.ToString().PadLeft(2, '0'));
                    }

                    this.OnNotify(DateTime.Now.ToString(format));

                    // A totalSeconds of zero or less is not rejected. The first tick takes the
                    // count to zero or below and ends here, after Notify has already fired for
                    // that tick.
                    if (remainSeconds <= 0)
                    {
                        isStop = true;
                        this.OnExamStop();
                    }
                }

                return !isStop;
            });
        }

        public void Resume()
        {
            isPause = false;
        }

        public void Pause()
        {
            isPause = true;
        }

        public void Stop()
        {
            isStop = true;
        }

        protected void OnNotify(string info)
        {
            if (Notify != null)
            {
                Notify(this, new NotifyEventArgs(info));
            }
        }

        protected void OnExamStop()
        {
            if (ExamStop != null)
            {
                ExamStop(this, new EventArgs());
            }
        }
    }
}
