/*
 * Hooks a WPF window's Win32 message loop so that global hotkeys registered with user32 reach the
 * program as HotKeyPressed events. The constructor adds WndProc as a hook, and each RegisterHotKey
 * call takes a fresh id. WndProc answers only WM_HOTKEY messages whose id Windows accepted.
 * Dispose unregisters those ids and removes the hook.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace HIDnLync
{
    /// <summary>
    /// Registers Windows global hotkeys for a window, and raises HotKeyPressed when one of them is pressed.
    /// </summary>
    public class HotKeyHandler : IDisposable
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        private const int WM_HOTKEY = 0x0312;

        private IntPtr _handle;
        private HwndSource _source;
        private List<int> _ids = new List<int>();
        private int _nextId = 0;

        public event EventHandler<HotKeyEventArgs> HotKeyPressed;

        public HotKeyHandler(Window window)
        {
            // EnsureHandle creates the HWND even if the window hasn't been shown yet, so hotkeys
            // can be registered before Show.
            _handle = new WindowInteropHelper(window).EnsureHandle();
            _source = HwndSource.FromHwnd(_handle);
            _source.AddHook(WndProc);
        }

        /// <summary>
        /// Registers the combination under an id of its own (AccessModifierKeys' values are Win32's MOD_ flags).
        /// </summary>
        public void RegisterHotKey(AccessModifierKeys modifiers, Key key)
        {
            // The id is used up even when Windows refuses the combination, so ids never repeat,
            // and only accepted ids go into _ids.
            int id = _nextId++;
            if (RegisterHotKey(_handle, id, (uint)modifiers, (uint)KeyInterop.VirtualKeyFromKey(key)))
            {
                _ids.Add(id);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_HOTKEY && _ids.Contains(wParam.ToInt32()))
            {
                /* low word: the modifiers, high word: the virtual-key code */
                long keys = lParam.ToInt64();
                if (HotKeyPressed != null)
                {
                    // lParam 0x00740006 gives modifiers 6 (Ctrl 2 plus Shift 4) and key 0x74,
                    // which is F5.
                    HotKeyPressed(this, new HotKeyEventArgs((AccessModifierKeys)(keys & 0xFFFF), (System.Windows.Forms.Keys)((keys >> 16) & 0xFFFF)));
                }
                // Marks the message consumed; hotkey messages with ids not in _ids pass on
                // untouched.
                handled = true;
            }
            return IntPtr.Zero;
        }

        public void Dispose()
        {
            foreach (int id in _ids)
            {
                UnregisterHotKey(_handle, id);
            }
            _ids.Clear();
            _source.RemoveHook(WndProc);
        }
    }
}
