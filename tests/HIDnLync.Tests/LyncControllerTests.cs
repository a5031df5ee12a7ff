/*
 * Checks LyncController: a ClientStateChangedEventArgs fed straight into its state-change handler
 * must update ClientState and raise exactly one LogThis entry, and GetHumanReadableState must give
 * the display text for each LyncClientState value.
 */
using System.Collections.Generic;
using Microsoft.Lync.Model;
using Xunit;

namespace HIDnLync.Tests
{
    public class LyncControllerTests
    {
        [Theory]
        [InlineData(ClientState.SignedIn, LyncClientState.lcsSignedIn, "Signed In")]
        [InlineData(ClientState.SignedOut, LyncClientState.lcsSignedOut, "Signed Out")]
        public void ClientStateChangeSetsStateAndLogsIt(ClientState newState, LyncClientState expected, string logged)
        {
            LyncController controller = new LyncController();
            List<LoggerEventArgs> log = new List<LoggerEventArgs>();
            // Collects every LogThis entry so the test can insist there is exactly one.
            controller.LogThis += (sender, e) => log.Add(e);

            // The handler is called directly with a null sender, so it has to take the new state
            // from the event arguments alone.
            controller.LyncClient_StateChanged(null, new ClientStateChangedEventArgs(newState));

            Assert.Equal(expected, controller.ClientState);
            LoggerEventArgs entry = Assert.Single(log);
            Assert.Equal("My client status changed", entry.eventName);
            Assert.Equal(logged, entry.eventState);
        }

        [Fact]
        public void HumanReadableStates()
        {
            // Any change to these display texts has to be matched here, and also in the logged
            // state expected by the theory above.
            Assert.Equal("Initialising", LyncController.GetHumanReadableState(LyncClientState.lcsInitializing));
            Assert.Equal("Invalid", LyncController.GetHumanReadableState(LyncClientState.lcsInvalid));
            Assert.Equal("Shutting Down", LyncController.GetHumanReadableState(LyncClientState.lcsShuttingDown));
            Assert.Equal("Signed In", LyncController.GetHumanReadableState(LyncClientState.lcsSignedIn));
            Assert.Equal("Signed Out", LyncController.GetHumanReadableState(LyncClientState.lcsSignedOut));
            Assert.Equal("Signing In", LyncController.GetHumanReadableState(LyncClientState.lcsSigningIn));
            Assert.Equal("Signing Out", LyncController.GetHumanReadableState(LyncClientState.lcsSigningOut));
            Assert.Equal("Uninitialised", LyncController.GetHumanReadableState(LyncClientState.lcsUninitialized));
            Assert.Equal("Unknown", LyncController.GetHumanReadableState(LyncClientState.lcsUnknown));
            Assert.Equal("Not Running", LyncController.GetHumanReadableState(LyncClientState.lcsNotRunning));
        }
    }
}
