/*
 * Event data carrying the controller state passed to the constructor; State has no setter, so each
 * instance keeps that one value.
 */
using System;

namespace HIDnLync
{
    public class LyncControllerStateChangeEventArgs : EventArgs
    {
        private LyncControllerState _state;

        public LyncControllerState State
        {
            get
            {
                return (_state);
            }
        }

        public LyncControllerStateChangeEventArgs(LyncControllerState state)
        {
            _state = state;
        }
    }
}
