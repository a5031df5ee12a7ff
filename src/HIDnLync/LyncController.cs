using System;
using Microsoft.Lync.Model;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace HIDnLync
{
    public class LyncController
    {

        public event EventHandler<LyncClientStateChangeEventArgs> ClientStateChanged;

        public event EventHandler<LyncControllerStateChangeEventArgs> ControllerStateChanged;

        public event EventHandler<LoggerEventArgs> LogThis;

        #region Declarations

        private LyncClient _lyncClient; /* An instance of the running Lync Client */
        private Self _self; /* my lync persona */
        private LyncClientState _clientState = LyncClientState.lcsNotRunning;
        private LyncControllerState _controllerState = LyncControllerState.lcnsUninitialised;
        public LyncClientState ClientState
        {
            /* 
            LyncClientState.lcsNotRunning is a special case - it means the Lync application either hasnt been launched, or it has been closed before 
            the LyncController was initialised. In which case, we cant detect Lync status change events, and we have to poll the client.

            Note - polling Lync client state every second when it's not running causes Lync itself to launch, so we dont poll unless Lync is already running.
            */
            get
            {
                return _clientState;
            }
            protected set
            {
                _clientState = value;
                /* fire the event handler - this will notify any hooked-up clients of the state change in the _lyncClient object */
                if (ClientStateChanged != null)
                {
                    try
                    {
                        Dispatcher.CurrentDispatcher.Invoke(ClientStateChanged, this, new LyncClientStateChangeEventArgs(value));
                    }
                    catch (Exception)
                    {
                        /* this seems a little brutal, but WindowsPhone and other non-Lync clients might have controlling apps that dont implement this dispatcher object, so NOT a good idea to show the problem  */
                    }
                }
            }
        }
        public LyncControllerState ControllerState
        {
            /* This controller state reflects the mode of this LyncController instance - specifically whether it is Initialised or
             * not (in which case most actions are irrelevant). 
             * 
             * We dont launch a MainWindow on creation - we require an Init() call from the Controlling app
             * 
             * DeInit() causes us to drop our references to the Lync client object, and return to a mode where there is no operational
             * Lync instance, but we do NOT self destruct - we remain instantiated, and can then be Reinit()'ed if need be
             */
            get
            {
                return _controllerState;
            }
            protected set
            {
                _controllerState = value;
                if (ControllerStateChanged != null)
                {
                    try
                    {
                        Dispatcher.CurrentDispatcher.BeginInvoke(ControllerStateChanged, DispatcherPriority.Input, this, new LyncControllerStateChangeEventArgs(value));
                    }
                    catch (Exception)
                    {
                        /* this seems a little brutal, but WindowsPhone and other non-Lync clients might have controlling apps that dont implement this dispatcher object, so NOT a good idea to show the problem  */
                    }
                }
            }
        }

        /* the GUI might want to show which Lync client it is using - there could be more than one running */
        public string WhoAmI
        {
            get 
            {
                return _lyncClient.Self.Contact.GetContactInformation(ContactInformationType.DisplayName).ToString();
            }
        }
        #endregion

        #region CommonMethods
        /* Init and DeInit can be called multiple times  */
        public void Init()
        {
            try
            {
                _lyncClient = LyncClient.GetClient();

                if (_lyncClient != null)
                {
                    SetupLyncClient();
                    /* setup client callback event handlers */
                    WireUpEvents();
                    ClientState = (LyncClientState)_lyncClient.State;
                    ControllerState = LyncControllerState.lcnsInitialised;
                }

            }
            catch (ClientNotFoundException) // Lync not running
            {
                ClientState = LyncClientState.lcsNotRunning;
                ControllerState = LyncControllerState.lcnsError;
            }
            catch (System.NullReferenceException e)
            {
                if (_lyncClient == null) // monitor not running.
                {
                    ClientState = LyncClientState.lcsNotRunning;
                    ControllerState = LyncControllerState.lcnsError;
                }
                else
                    throw (e);
            }
            catch (Microsoft.Lync.Model.LyncClientException exception)
            {
                /* eg Client version mismatch. Use MSU1 to update your client. Generic COM Exception. Code is 0x80080005.  */
                if (exception.ToString().Contains("Generic COM Exception. Code is 0x80080005"))
                {
                    CustomDlgBox box = new CustomDlgBox("Client version mismatch.", "See Help/Readme for details", "Error");
                    box.Owner = Application.Current.MainWindow;
                    box.ShowDialog();
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("LyncController.Init caught: " + e);
                ControllerState = LyncControllerState.lcnsError;
            }
        }

        public void DeInit()
        {
            /* unwire events, nullify _lyncClient allows us to restart without a stale event hook if the user
             * sets AppEnabled to false, and leaves Lync alone for a while, and re-enables it again
             */
            if (_lyncClient != null)
            {
                _lyncClient.StateChanged -= LyncClient_StateChanged;
                _lyncClient.ClientDisconnected -= LyncClient_ClientDisconnected;
                _lyncClient = null; /* if we dont throw this away, we end up with stale event handlers when re-Init()'ing after an appEnabled= false; */
                ControllerState = LyncControllerState.lcnsUninitialised;
            }

            if (_self != null)
            {
                _self = null;
            }
        }

        public void Probe()
        {
            try
            {
                if (_lyncClient != null)
                {
                    ClientState = (LyncClientState)_lyncClient.State;
                }
            }
            catch (Exception)
            {
                /* stale? */
                ClientState = LyncClientState.lcsNotRunning;
                ControllerState = LyncControllerState.lcnsError;
            }
        }

        public void ChangePersonalNote(string NewNote)
        {
            NewNote = NewNote.Trim();
            if (string.IsNullOrEmpty(NewNote))
            {
                NewNote = " ";
            }

            try
            {
                List<KeyValuePair<PublishableContactInformationType, object>> newInfo = new List<KeyValuePair<PublishableContactInformationType, object>>();

                newInfo.Add(new KeyValuePair<PublishableContactInformationType, object>(PublishableContactInformationType.PersonalNote, NewNote));

                _self.BeginPublishContactInformation(newInfo, result => _self.EndPublishContactInformation(result), "Publishing personal note");
            }
            catch { }

        }
        /// <summary>
        /// newActivityState is only published when it is not empty
        /// </summary>

        public void UpdateMyPresence(string newStatus, string newActivityState)
        {
            /*  5 = Away   6 = Be right back 2 = Busy, 3 = Do not disturb, 0 = Offline, 512 - Appear offline, 1 = Free */

            try
            {
                List<KeyValuePair<PublishableContactInformationType, object>> newInfo = new List<KeyValuePair<PublishableContactInformationType, object>>();

                if (newActivityState != string.Empty)
                {
                    newInfo.Add(new KeyValuePair<PublishableContactInformationType, object>(PublishableContactInformationType.ActivityId, newActivityState));
                }

                newInfo.Add(new KeyValuePair<PublishableContactInformationType, object>(PublishableContactInformationType.Availability, Convert.ToInt32(newStatus)));

                _self.BeginPublishContactInformation(newInfo, result => _self.EndPublishContactInformation(result), "Updating my status");
            }
            catch { }

        }

        public static string GetHumanReadableState(LyncClientState lcs)
        {
            switch (lcs)
            {
                case LyncClientState.lcsInitializing:
                    return "Initialising";
                case LyncClientState.lcsInvalid:
                    return "Invalid";
                case LyncClientState.lcsShuttingDown:
                    return "Shutting Down";
                case LyncClientState.lcsSignedIn:
                    return "Signed In";
                case LyncClientState.lcsSignedOut:
                    return "Signed Out";
                case LyncClientState.lcsSigningIn:
                    return "Signing In";
                case LyncClientState.lcsSigningOut:
                    return "Signing Out";
                case LyncClientState.lcsUninitialized:
                    return "Uninitialised";
                case LyncClientState.lcsUnknown:
                    return "Unknown";
                case LyncClientState.lcsNotRunning:
                    return "Not Running";
                default:
                    return "Unknown";
            }
        }

        private void WireUpEvents()
        {
            //bit confusing this stateChanged, but it refers to the PersonalState of the lync client object - eg it has come up from nothing.
            _lyncClient.StateChanged += LyncClient_StateChanged;
            _lyncClient.ClientDisconnected += LyncClient_ClientDisconnected;
        }

        private void SetupLyncClient()
        {
            try
            {
                _lyncClient = LyncClient.GetClient();
                _self = _lyncClient.Self;
            }
            catch { }
        }
        
        #endregion

        #region EventHandling

        //The event handlers clean up if events come in for things they're already cleaned up, 
        //just can't trust the event stream 

        //state of the LYNC CLIENT object its self

        public void LyncClient_StateChanged(object sender, ClientStateChangedEventArgs e)
        {
            /* we should now capture the state chaning from initialising to signed out
             * 
             *  sign out triggers deinit of this app, sign in should trigger a reinit, 
             *  so the user shouldnt have to stop and restart the mon app to notice any change
             */
            ClientState = (LyncClientState)e.NewState;

            switch (e.NewState)
            {
                case Microsoft.Lync.Model.ClientState.SignedIn:
                    LogEvent("My client status changed", "Signed In");
                    break;

                case Microsoft.Lync.Model.ClientState.SignedOut:
                    LogEvent("My client status changed", "Signed Out");
                    break;

                default:
                    break;
            }
       }

        public void LyncClient_ClientDisconnected(object sender, EventArgs e)
        {
            if (_lyncClient != null)
                _lyncClient = null;

            ClientState = LyncClientState.lcsUnknown;
        }



        #endregion

        /* detect Lync client, detect status, keep up to date on status changed events
         * 
         * status : Invalid, Initializing, Uninitialized, ShuttingDown, 
         * not running - ? see above in my status class
         */

        #region "privates"
        private void LogEvent(string eventName, string eventState)
        {
            if (this.LogThis != null)
            {
                LogThis(this, new LoggerEventArgs(eventName, eventState));
            }
        }
        #endregion
    }

    public class LyncClientStateChangeEventArgs : EventArgs
    {
        private LyncClientState _lcs;

        public LyncClientState State
        {
            get
            {
                return _lcs;
            }
        }

        public LyncClientStateChangeEventArgs(LyncClientState lcs)
        {
            _lcs = lcs;
        }
    }
}
