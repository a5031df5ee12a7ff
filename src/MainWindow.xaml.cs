/*
 * Runs the main window of a tray-capable hotkey tool. On load it refuses to run a second copy of
 * the process, then creates the event log list, starts the controller and registers hotkeys from
 * App.ActionSetList. When a hotkey is pressed, it is looked up again in that list and turned into
 * presence and personal-note calls on _controller. The controller reports client and controller
 * state through events that feed UpdateConnectionStatus, which colours the status text and starts
 * one of two DispatcherTimers. The 3-second timer re-reads the client state and probes, and the
 * 5-second timer keeps re-initialising the controller until WhoAmI stops throwing. Minimising can
 * hide the window behind a NotifyIcon, and Cleanup releases the hotkey handler and the icon on
 * exit or close.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;




namespace HIDnLync
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);


        private const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// Null until the first RegisterHotkeys call from MainWindow_Loaded; both Cleanup and
        /// RegisterHotkeys check for null before unhooking it.
        /// </summary>
        private HotKeyHandler handler = null;

        /// <summary>
        /// Created only in MainWindow_Loaded when no other instance is found. Until then,
        /// LogEvent's Add throws on null and the entry is silently dropped.
        /// </summary>
        private HIDnLyncEventCollection _events;

        private LyncController _controller = new LyncController();

        /// <summary>
        /// Set after the first balloon tip and never cleared, so the tip appears at most once per
        /// run.
        /// </summary>
        private bool _SuppressBalloonTip = false;

        private System.Windows.Forms.NotifyIcon _notifyIcon;
        /// <summary>
        /// Holds the last state that was not Minimized (Normal or Maximized), so a tray icon click
        /// can put the window back the way it was before minimising.
        /// </summary>
        private System.Windows.WindowState _storedWindowState = System.Windows.WindowState.Normal;


        /// <summary>
        /// Works as a one-shot retry: its tick handler stops it first, and UpdateConnectionStatus
        /// restarts it for the signing-out, signed-out and unknown states.
        /// </summary>
        DispatcherTimer _DispatcherTimer_ReTestStatus = new DispatcherTimer();
        /// <summary>
        /// Keeps ticking every five seconds until a read of WhoAmI succeeds; it is started for any
        /// not-running or invalid status.
        /// </summary>
        DispatcherTimer _DispatcherTimer_ReTestClient = new DispatcherTimer();

        #region Constructor, Loaded

        /// <summary>
        /// The main windows constructor.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(MainWindow_Loaded);

            // The balloon text is shown only on the first minimise to tray; the icon itself is
            // shown or hidden by CheckTrayIcon as the window's visibility changes.
            _notifyIcon = new System.Windows.Forms.NotifyIcon { BalloonTipText = "Click the tray icon to restore.", BalloonTipTitle = "HIDnLync", Text = "HIDnLync" };
            _notifyIcon.Click += new System.EventHandler(_notifyIcon_Click);
            _notifyIcon.Icon = HIDnLync.Properties.Resources.HIDnLync;

            // Wireup event handlers:
            _controller.ClientStateChanged += new System.EventHandler<LyncClientStateChangeEventArgs>(_controller_ClientStateChanged);
            _controller.ControllerStateChanged += new System.EventHandler<LyncControllerStateChangeEventArgs>(_controller_ControllerStateChanged);
            _controller.LogThis += new System.EventHandler<LoggerEventArgs>(_controller_LogThis);

            _DispatcherTimer_ReTestStatus.Tick += new EventHandler(_DispatcherTimer_ReTestStatus_Tick);
            _DispatcherTimer_ReTestStatus.Interval = new TimeSpan(0, 0, 3);
            _DispatcherTimer_ReTestClient.Tick += new EventHandler(_DispatcherTimer_ReTestClient_Tick);
            _DispatcherTimer_ReTestClient.Interval = new TimeSpan(0, 0, 5);

            // CatchException mode sends WinForms UI-thread exceptions to
            // Application_ThreadException, while the AppDomain handler receives unhandled
            // exceptions from any thread; both show a message box and then kill the process.
            System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            //Exception handling
            System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
            System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }


        /// <summary>
        /// MainWindow Loaded event handler.
        /// Create the list of events and set them as the listbox source.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Checks for a single instance by process name. The current process is counted too, so
            // more than one match means another copy is already running.
            string aProcName = Process.GetCurrentProcess().ProcessName;
            Process[] pList = Process.GetProcessesByName(aProcName);
            if (pList.Length > 1)
            {
                CustomDlgBox lCustDlgBox = new CustomDlgBox("Another instance of HIDnLync", "is already running", "Warn");
                lCustDlgBox.Owner = System.Windows.Application.Current.MainWindow;
                lCustDlgBox.ShowDialog();
                // Close raises Closing, so Cleanup runs; handler is still null on this path, so
                // only the tray icon is disposed.
                this.Close();
            }
            else
            {
                // The collection must exist before anything is logged, because LogEvent adds to
                // it; it is created before _controller.Init so that log entries raised from here
                // on have somewhere to go.
                this._events = new HIDnLyncEventCollection();
                this.lyncEvents.ItemsSource = this._events;
                LogEvent("Launched", "");
                _controller.Init();
                RegisterHotkeys();
            }

            // Checked on both paths, after the instance test.
            if (HIDnLync.Properties.Settings.Default.MinimiseOnLaunch)
                WindowState = System.Windows.WindowState.Minimized;
        }

        #endregion // Constructor, Loaded



        #region Setup Hotkeys

        void RegisterHotkeys()
        {
            // On a later call (after Setup), the old handler is unsubscribed and disposed and a
            // new one is built, so the hotkeys come only from the current ActionSetList.
            if (handler != null)
            {
                // Cleaup existing hooks and refresh after modifying list 
                handler.HotKeyPressed -= new System.EventHandler<HotKeyEventArgs>(handler_HotKeyPressed);
                handler.Dispose();
                handler = new HotKeyHandler(this);
                handler.HotKeyPressed += new EventHandler<HotKeyEventArgs>(handler_HotKeyPressed);
            }

            else
            {
                handler = new HotKeyHandler(this);
                handler.HotKeyPressed += new EventHandler<HotKeyEventArgs>(handler_HotKeyPressed);
            }

            // Reads entries 0 to 9 of App.ActionSetList, the same fixed range that
            // handler_HotKeyPressed walks.
            for (int i = 0; i < 10; i++)
            {
                // An entry is registered only if it has at least one modifier and non-empty key
                // text; a bare key with no modifier is never hooked.
                if (((App.ActionSetList[i].Shift
                || App.ActionSetList[i].Ctrl
                || App.ActionSetList[i].Alt
                || App.ActionSetList[i].Win)
                && App.ActionSetList[i].Hotkey != String.Empty))
                {
                    // Convert supplied string to a key
                    System.Windows.Input.KeyConverter converter = new System.Windows.Input.KeyConverter();
                    // KeyConverter parses key names such as "F5" or "P"; text it can't parse
                    // throws here, and nothing in this method catches it.
                    Key HookedKey = (Key)converter.ConvertFromString(App.ActionSetList[i].Hotkey);

                    AccessModifierKeys hookmodkeys = AccessModifierKeys.None;
                    if (App.ActionSetList[i].Win) hookmodkeys = hookmodkeys | AccessModifierKeys.Win;
                    if (App.ActionSetList[i].Shift) hookmodkeys = hookmodkeys | AccessModifierKeys.Shift;
                    if (App.ActionSetList[i].Ctrl) hookmodkeys = hookmodkeys | AccessModifierKeys.Control;
                    if (App.ActionSetList[i].Alt)
                    {

                        hookmodkeys = hookmodkeys | AccessModifierKeys.Alt;
                    }

                    // The modifier flags are combined with bitwise OR; for example, ticking Ctrl
                    // and Alt gives Control | Alt.
                    handler.RegisterHotKey(hookmodkeys, HookedKey);
                }
            }
        }


        /// <summary>
        /// Handle a key event
        /// </summary>
        /// <param name="sender">Hotkey instance that sent the event</param>
        /// <param name="e">Event arguments</param>
        void handler_HotKeyPressed(object sender, HotKeyEventArgs e)
        {
            // Every entry is checked and the loop does not stop at a match, so if two entries are
            // bound to the same combination, both fire in index order.
            for (int i = 0; i < 10; i++)
            {
                // The mask and description are rebuilt for each entry in the fixed order Shift,
                // Ctrl, Alt, Win; for an entry with Ctrl and Alt set, the description is
                // "Ctrl-Alt-".
                AccessModifierKeys HookedKeyModifiers = AccessModifierKeys.None;
                string keyDescription = string.Empty;

                if (App.ActionSetList[i].Shift)
                {
                    HookedKeyModifiers = HookedKeyModifiers | AccessModifierKeys.Shift;
                    keyDescription = keyDescription + "Shift-";
                }
                if (App.ActionSetList[i].Ctrl)
                {
                    HookedKeyModifiers = HookedKeyModifiers | AccessModifierKeys.Control;
                    keyDescription = keyDescription + "Ctrl-";
                }
                if (App.ActionSetList[i].Alt)
                {
                    HookedKeyModifiers = HookedKeyModifiers | AccessModifierKeys.Alt;
                    keyDescription = keyDescription + "Alt-";
                }
                if (App.ActionSetList[i].Win)
                {
                    HookedKeyModifiers = HookedKeyModifiers | AccessModifierKeys.Win;
                    keyDescription = keyDescription + "Win-";
                }

                // The pressed key becomes a one-character upper-case string so it can be compared
                // with the stored Hotkey text. The modifiers must match exactly, so Ctrl+Alt+P
                // does not trigger an entry set to Ctrl+P.
                string k = ((char)e.Key).ToString();
                k = k.ToUpper();
                if ((App.ActionSetList[i].Hotkey == k) && (e.ModifierKeys == HookedKeyModifiers))
                {
                    // For entry 2 bound to Ctrl-Alt-P, this logs "Trigger 2 detected:" with the
                    // state "Ctrl-Alt-P".
                    LogEvent("Trigger " + i.ToString() + " detected:",keyDescription + k);

                    // A state change needs both the ChgState flag and a non-empty NewState name.
                    if (App.ActionSetList[i].ChgState && App.ActionSetList[i].NewState != String.Empty)
                    {
                        string lLyncState = "";
                        string lLyncStateFreeform= "";
                        // Maps the stored state name to the code string and optional free-form
                        // token passed to UpdateMyPresence. Both spaced and unspaced spellings are
                        // accepted, and any unrecognised name falls to the default, which sends
                        // the same pair as Available.
                        switch (App.ActionSetList[i].NewState)
                        {
                            case "Available":
                                lLyncState = "3500";
                                lLyncStateFreeform = "";
                                break;
                            case "Inactive":
                                lLyncState = "5500";
                                lLyncStateFreeform = "";
                                break;
                            case "Busy":
                                lLyncState = "6500";
                                lLyncStateFreeform = "";
                                break;
                            // The call, meeting and off-work states are the only ones that send a
                            // non-empty free-form token. Call and meeting use the same code as
                            // Busy and differ only by that token.
                            case "InACall":
                            case "In A Call":
                                lLyncState = "6500";
                                lLyncStateFreeform = "on-the-phone";
                                break;
                            case "InAMeeting":
                            case "In A Meeting":
                                lLyncState = "6500";
                                lLyncStateFreeform = "in-a-meeting";
                                break;
                            case "DoNotDisturb":
                            case "Do Not Disturb":
                                lLyncState = "9500";
                                lLyncStateFreeform = "";
                                break;
                            case "BeRightBack":
                            case "Be Right Back":
                                lLyncState = "12500";
                                lLyncStateFreeform = "";
                                break;
                            case "Away":
                                lLyncState = "15000";
                                lLyncStateFreeform = "";
                                break;
                            case "OffWork":
                            case "Off Work":
                                lLyncStateFreeform = "off-work";
                                lLyncState = "15500";
                                break;
                            case "AppearOffline":
                            case "Appear Offline":
                                lLyncState = "18500";
                                lLyncStateFreeform = "";
                                break;
                            default:
                                lLyncState = "3500";
                                lLyncStateFreeform = "";
                                break;
                        }
                        // A matching entry whose NewState is set but whose ChgState is false skips
                        // this call entirely.
                        _controller.UpdateMyPresence(lLyncState, lLyncStateFreeform);
                    }

                    // The personal note is changed independently of the state, so one hotkey can
                    // change either one or both.
                    if (App.ActionSetList[i].ChgPn)
                    {
                        _controller.ChangePersonalNote(App.ActionSetList[i].PersonalNote);
                    }
                }
            }
        }

        #endregion // Setup Hotkeys


        #region Window Event Handlers.


        /// <summary>
        /// Runs on every close, including after mnuFileExit_Click, so Cleanup can run twice; on the
        /// second pass _notifyIcon is null and the icon is skipped.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Cleanup();
        }

        /// <summary>
        /// Hides the window only when MinimiseToTray is set; otherwise it minimises normally. Hide
        /// makes IsVisible false, which turns the tray icon on through OnIsVisibleChanged.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs args)
        {
            if (WindowState == System.Windows.WindowState.Minimized)
            {
                if (HIDnLync.Properties.Settings.Default.MinimiseToTray)
                {
                    Hide();
                    if (_notifyIcon != null)
                        if (!_SuppressBalloonTip)
                        {
                            _notifyIcon.ShowBalloonTip(2000);
                            _SuppressBalloonTip = true;
                        }
                }
            }
            else
                this._storedWindowState = WindowState;
        }

        /// <summary>
        /// The icon is visible exactly when the window is not, so hiding the window shows the icon
        /// and the Show() from a tray click removes it.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            CheckTrayIcon();
        }


        /// <summary>
        /// Restores the last stored state; OnStateChanged never stores Minimized, so this never
        /// re-minimises the window.
        /// </summary>
        void _notifyIcon_Click(object sender, EventArgs e)
        {
            Show();
            WindowState = _storedWindowState;
        }



        private void CheckTrayIcon()
        {
            ShowTrayIcon(!IsVisible);
        }

        private void ShowTrayIcon(bool show)
        {
            if (_notifyIcon != null)
                _notifyIcon.Visible = show;
        }

        #endregion // Window Event Handlers.


        #region Main Menu Event Handlers


        /// <summary>
        /// DeInit and Init sit in separate try blocks so that a failing teardown still lets the
        /// reconnect attempt run; failures in either are swallowed.
        /// </summary>
        private void mnuFileReconnect_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                _controller.DeInit();
            }
            catch { };
            try
            {
                _controller.Init();
            }
            catch { };
        }

        private void mnuFileExit_Click(object sender, RoutedEventArgs e)
        {
            Cleanup();
            this.Close();
        }

        /// <summary>
        /// Hotkeys are rebuilt only when the dialog closes with DialogResult true; cancelling keeps
        /// the current registrations.
        /// </summary>
        private void mnuFileSetup_Click(object sender, RoutedEventArgs e)
        {
            SetupDialog lSetupDialog = new SetupDialog();
            lSetupDialog.Owner = System.Windows.Application.Current.MainWindow;
            lSetupDialog.ShowDialog();
            if (lSetupDialog.DialogResult.HasValue && lSetupDialog.DialogResult.Value)
            {
                RegisterHotkeys();
            }
        }

        private void mnuHelpAbout_Click(object sender, RoutedEventArgs e)
        {
            HelpAbout lHelpAbout = new HelpAbout();
            lHelpAbout.Owner=this;
            lHelpAbout.ShowDialog();
        }

        private void mnuHelpReadme_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens readme.html from the application's base directory with the shell's default
                // handler; if Process.Start fails, for example because the file is missing, the
                // error dialog is shown instead.
                System.Diagnostics.Process.Start(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "readme.html"));
            }
            catch
            {
                CustomDlgBox lCustDlgBox = new CustomDlgBox("Sorry - the readme file isn't", "where it's meant to be.", "Error");
                lCustDlgBox.Owner = System.Windows.Application.Current.MainWindow;
                lCustDlgBox.ShowDialog();

            }
        }
        #endregion // Main Menu Event Handlers


        #region Cleanup


        /// <summary>
        /// Unsubscribes before disposing the hotkey handler, and sets the tray icon to null after
        /// disposing it so a later call skips it.
        /// </summary>
        private void Cleanup()
        {
            // Remove event listener 
            if (handler != null)
            {
                handler.HotKeyPressed -= new System.EventHandler<HotKeyEventArgs>(handler_HotKeyPressed);
                handler.Dispose();

            }
            // Release tray icon resources
            if (_notifyIcon != null)
                _notifyIcon.Dispose();
            if (_notifyIcon != null)
                _notifyIcon = null;
        }

        #endregion // Cleanup

        #region Controller State Changes

        /// <summary>
        /// The switch cases do nothing; the only effect is passing the state's readable text to
        /// UpdateConnectionStatus, which chooses the colour and the retry timer.
        /// </summary>
        private void _controller_ClientStateChanged(object sender, LyncClientStateChangeEventArgs e)
        {
            switch (e.State)
            {
                case LyncClientState.lcsNotRunning:
                    break;
                case LyncClientState.lcsSignedIn:
                    break;
                default:
                    break;
            }
            UpdateConnectionStatus(LyncController.GetHumanReadableState(e.State));
        }

        /// <summary>
        /// Only states other than initialised and uninitialised change the status. They force "Not
        /// Running", which starts the client retry timer.
        /// </summary>
        private void _controller_ControllerStateChanged(object sender, LyncControllerStateChangeEventArgs e)
        {
            switch (e.State)
            {
                case LyncControllerState.lcnsInitialised:
                    break;
                case LyncControllerState.lcnsUninitialised:
                    break;
                default:
                    UpdateConnectionStatus("Not Running");
                    break;
            }
        }


        #endregion // Controller State Changes


        /// <summary>
        /// Forwards controller log messages to the event list; LogEvent handles moving the work
        /// onto the UI thread.
        /// </summary>
        private void _controller_LogThis(object sender, LoggerEventArgs e)
        {
            LogEvent(e.eventName, e.eventState);
        }


        /// <summary>
        /// Shows a modal error dialog, owned by the main window, that asks the user to sign in and
        /// reconnect.
        /// </summary>
        private void LyncIsNotRunning()
        {
            CustomDlgBox lCustDlgBox = new CustomDlgBox("Lync is not running.", "Sign In & click File/Reconnect (F5)", "Error");
            lCustDlgBox.Owner = System.Windows.Application.Current.MainWindow;
            lCustDlgBox.ShowDialog();
        }

        /// <summary>
        /// Stops itself first, so it fires once per Start. UpdateConnectionStatus receives
        /// ClientState.ToString(), the raw enum name such as "lcsNotRunning", which is why that
        /// method also accepts the lcs-prefixed names. Probe still runs if the status update
        /// failed.
        /// </summary>
        void _DispatcherTimer_ReTestStatus_Tick(object sender, EventArgs e)
        {
            _DispatcherTimer_ReTestStatus.Stop();
            try
            {
                UpdateConnectionStatus(_controller.ClientState.ToString());
            }
            catch { }
            try
            {
                _controller.Probe();
            }
            catch { }
        }

        private delegate void UpdateConnectionStatusDelegate(string s);

        /// <summary>
        /// Makes two passes over the status text. The first starts a retry timer and folds every
        /// not-running or invalid name into "Not Running"; the second picks the style. For example,
        /// "lcsNotRunning" starts the 5-second client timer, becomes "Not Running" and is shown in
        /// bold crimson, while "Signed Out" starts the 3-second status timer and is shown in normal
        /// black.
        /// </summary>
        private void UpdateConnectionStatus(string s)
        {
            System.Windows.Media.SolidColorBrush lSolidColorBrush = new System.Windows.Media.SolidColorBrush();
            System.Windows.FontWeight lFontWeight;
            switch (s)
            {
                case "Signing In":
                case "Signed In":
                    break;
                case "Signing Out":
                    _DispatcherTimer_ReTestStatus.Start();
                    break;
                case "Signed Out":
                case "Unknown":
                    _DispatcherTimer_ReTestStatus.Start();
                    break;
                case "lcsInvalid":
                case "lcsNotRunning":
                case "lcsUnknown":
                case "Invalid":
                case "Not Running":
                    _DispatcherTimer_ReTestClient.Start();
                    s = "Not Running";
                    break;
                default:
                    break;
            }
            switch (s)
            {
                case "lcsInvalid":
                case "lcsNotRunning":
                case "lcsUnknown":
                case "Invalid":
                case "Not Running":
                    lFontWeight = System.Windows.FontWeights.Bold;
                    lSolidColorBrush = System.Windows.Media.Brushes.Crimson;

                    break;
                default:
                    lFontWeight = System.Windows.FontWeights.Normal;
                    lSolidColorBrush = System.Windows.Media.Brushes.Black;
                    break;
            }

            // Off the UI thread, the method re-queues itself on the dispatcher with the
            // already-folded text, so both switches run again on the UI thread before the text is
            // set.
            if (this.connectionStatus.Dispatcher.CheckAccess())
            {
                // We are on the UI thread and we can safely monkey with it:
                this.connectionStatus.Text = s;
                this.connectionStatus.Foreground = lSolidColorBrush;
                this.connectionStatus.FontWeight = lFontWeight;
            }
            else
            {
                // We are not on the UI thread, and to monkey with it we have to ask the UI thread to monkey with it for us:
                try
                {
                    this.connectionStatus.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                                                                 new UpdateConnectionStatusDelegate(UpdateConnectionStatus), s);
                }
                catch { }
            }
        }

        /// <summary>
        /// Uses WhoAmI as a liveness test. If reading it throws, the controller is torn down and
        /// re-initialised and the timer keeps ticking every five seconds; the first successful read
        /// stops the timer.
        /// </summary>
        void _DispatcherTimer_ReTestClient_Tick(object sender, EventArgs e)
        {
            try
            {
                string l = _controller.WhoAmI;
                _DispatcherTimer_ReTestClient.Stop();
            }
            catch
            {
                try
                {
                    _controller.DeInit();
                    _controller.Init();
                }
                catch { }
            }
        }

        /// <summary>
        /// Catch Application exceptions for grace's sake...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // The finally block kills the process even if showing the message box throws.
            try
            {
                System.Windows.Forms.MessageBox.Show("Wh00ps! Please contact Pelneria with the following information:\n\n" + e.Exception.Message +
                                e.Exception.StackTrace,
                                "Application Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            finally
            {
                Process.GetCurrentProcess().Kill();
            }
        }
        /// <summary>
        /// Catch unhandled exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is cast to Exception; if either that cast or the message box fails,
            // the finally block still kills the process.
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                System.Windows.Forms.MessageBox.Show("Wh00ps! Please contact Pelneria with the following information:\n\n" + ex.Message + ex.StackTrace,
                                "Fatal Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            finally
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Creates and inserts a new event in the list of events.
        /// </summary>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="eventState">The event state.</param>
        private void LogEvent(string eventName, string eventState)
        {
            // Invoke is synchronous, so the caller waits until the entry is added on the UI thread
            // at Input priority. It can be called from any thread, and any error is swallowed,
            // including a null _events before the window has loaded.
            try // this is to try and get around an annoying threading error
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    // Occurred is stamped with local time when the UI thread runs this action.
                    HIDnLyncEvent lEvent = new HIDnLyncEvent
                    {
                        Name = eventName,
                        Occurred = DateTime.Now,
                        State = eventState,
                    };
                    
                    try
                    {
                        this._events.Add(lEvent);
                    }
                    catch { }
                }));
            }
            catch { }
        }
    }
}
