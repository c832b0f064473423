/*
 * Carries the timer's remaining-time text to Notify handlers in Info.
 */
using System;

namespace DrivingTest.Utility
{
    public class NotifyEventArgs : EventArgs
    {
        public string Info { get; set; }
        public NotifyEventArgs(string info)
        {
            this.Info = info;
        }
    }
}
