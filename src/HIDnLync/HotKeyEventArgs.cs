/*
 * Packages a pressed key and its modifier keys as event data; both are fixed when the object is
 * built.
 */
using System;
using System.Windows.Forms;

namespace HIDnLync
{
    public class HotKeyEventArgs : EventArgs
    {
        private Keys _key;
        private AccessModifierKeys _modifiers;

        /// <summary>
        /// Assigns through the private setters, so callers can read Key and ModifierKeys but never
        /// change them afterwards.
        /// </summary>
        public HotKeyEventArgs(AccessModifierKeys pModKeys, Keys pKey)
        {
            ModifierKeys = pModKeys;
            Key = pKey;
        }

        public Keys Key
        {
            get { return _key; }
            private set { _key = value; }
        }

        public AccessModifierKeys ModifierKeys
        {
            get { return _modifiers; }
            private set { _modifiers = value; }
        }
    }
}
