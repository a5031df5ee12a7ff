using System;

namespace HIDnLync
{
    public class HIDnLyncEvent
    {
        /* 
         * Object to represent LyncStatus changes that the user wants to catch and take an action about
         * 
         */

        public string Name { get; set; }
        public DateTime Occurred { get; set; }
        public string State { get; set; }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
