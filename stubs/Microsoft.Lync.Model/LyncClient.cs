/*
 * Stand-in for Microsoft.Lync.Model, the Lync 2010/2013 client SDK, which no package registry serves.
 * It holds only the members that HIDnLync's LyncController calls: one signed-in client per process,
 * whose Self keeps what is published on its Contact, so that it can be read back. The SDK's own
 * Microsoft.Lync.Model.dll replaces it where the Lync client is installed.
 */

using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Lync.Model
{
    public enum ClientState
    {
        Invalid = -1,
        Uninitialized = 0,
        SignedOut = 1,
        SigningIn = 2,
        SignedIn = 3,
        SigningOut = 4,
        ShuttingDown = 5,
        Initializing = 6
    }

    public enum PublishableContactInformationType
    {
        PersonalNote,
        ActivityId,
        Availability
    }

    public enum ContactInformationType
    {
        DisplayName,
        PersonalNote,
        ActivityId,
        Availability
    }

    public class LyncClient
    {
        private static LyncClient _client;
        private readonly Self _self = new Self();

        /// <summary>
        /// Always returns a client in this stub, whereas the SDK's GetClient throws when no Lync
        /// client is running.
        /// </summary>
        public static LyncClient GetClient()
        {
            if (_client == null)
            {
                _client = new LyncClient();
            }
            return _client;
        }

        public event EventHandler<ClientStateChangedEventArgs> StateChanged;

        public event EventHandler ClientDisconnected;

        public ClientState State
        {
            // Fixed at SignedIn in this stub, while the SDK reports the client's live state;
            // StateChanged and ClientDisconnected are never raised here.
            get { return ClientState.SignedIn; }
        }

        public Self Self
        {
            get { return _self; }
        }
    }

    public class ClientStateChangedEventArgs : EventArgs
    {
        private ClientState _newState;

        public ClientStateChangedEventArgs(ClientState newState)
        {
            _newState = newState;
        }

        public ClientState NewState
        {
            get { return _newState; }
        }
    }

    public class Self
    {
        private readonly Contact _contact = new Contact();

        public Contact Contact
        {
            get { return _contact; }
        }

        /// <summary>
        /// Stores the values and runs the callback before returning, unlike the SDK, which
        /// publishes asynchronously.
        /// </summary>
        public IAsyncResult BeginPublishContactInformation(IEnumerable<KeyValuePair<PublishableContactInformationType, object>> contactInformation, AsyncCallback callback, object state)
        {
            foreach (KeyValuePair<PublishableContactInformationType, object> item in contactInformation)
            {
                _contact.Published[item.Key] = item.Value;
            }
            IAsyncResult result = new PublishResult(state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public void EndPublishContactInformation(IAsyncResult asyncResult)
        {
        }

        private class PublishResult : IAsyncResult
        {
            private readonly object _state;
            private readonly ManualResetEvent _waitHandle = new ManualResetEvent(true);

            public PublishResult(object state)
            {
                _state = state;
            }

            public object AsyncState { get { return _state; } }
            public WaitHandle AsyncWaitHandle { get { return _waitHandle; } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class Contact
    {
        internal readonly Dictionary<PublishableContactInformationType, object> Published = new Dictionary<PublishableContactInformationType, object>();

        public object GetContactInformation(ContactInformationType contactInformationType)
        {
            if (contactInformationType == ContactInformationType.DisplayName)
            {
                return Environment.UserName;
            }
            object value;
            Published.TryGetValue((PublishableContactInformationType)Enum.Parse(typeof(PublishableContactInformationType), contactInformationType.ToString()), out value);
            return value;
        }
    }

    public class LyncClientException : Exception
    {
    }

    public class ClientNotFoundException : LyncClientException
    {
    }
}
