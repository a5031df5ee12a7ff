using System;

namespace HIDnLync
{
    public class LoggerEventArgs : EventArgs
    {
        /* an event for the main window's event list: its name and state */

        public string eventName { get; private set; }
        public string eventState { get; private set; }

        public LoggerEventArgs(string eventName, string eventState)
        {
            this.eventName = eventName;
            this.eventState = eventState;
        }
    }
}
