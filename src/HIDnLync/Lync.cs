/*
 * Declares three enumerations: controller states, client states and modifier-key values that can
 * be combined.
 */
#region Using Directives

using Microsoft.Lync.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;

#endregion //Using Directives


namespace HIDnLync
{
    #region Enumerations

    /// <summary>
    /// No member has the value 0, so a default-initialised field of this type holds 0 rather than
    /// lcnsUninitialised.
    /// </summary>
    public enum LyncControllerState
    {
        lcnsUninitialised = -1,
        lcnsInitialised = 1,
        lcnsError = 2
    }

    public enum LyncClientState
    {
        lcsInvalid = -1,
        lcsUninitialized = 0,
        lcsSignedOut = 1,
        lcsSigningIn = 2,
        lcsSignedIn = 3,
        lcsSigningOut = 4,
        lcsShuttingDown = 5,
        lcsInitializing = 6,
        lcsNotRunning = 7,
        lcsUnknown = 8,
    }

    /// <summary>
    /// Each key is a distinct bit, so keys combine with bitwise OR; for example, Control | Shift
    /// gives 6.
    /// </summary>
    public enum AccessModifierKeys
    {
        None = 0,
        Alt = 0x0001,
        Control = 0x0002,
        Shift = 0x0004,
        Win = 0x0008
    }

    #endregion //Enumerations
}
