/*
 * Checks the comma-separated form that action sets are stored in: a full set written by
 * ConvertToString parses back unchanged, and the ActionSet0 setting parses to blank text with no
 * modifier keys.
 */
using Xunit;

namespace HIDnLync.Tests
{
    public class ActionSetTests
    {
        [Fact]
        public void SettingStringRoundTrips()
        {
            // An empty string splits into one field, so the constructor takes its empty fallback
            // before the initializer sets each field; no value may contain a comma, or parsing
            // would no longer see ten fields.
            ActionSet saved = new ActionSet("") { Description = "Meeting", Shift = true, Ctrl = true, Alt = true, Win = true, Hotkey = "M", ChgState = true, NewState = "In A Meeting", ChgPn = true, PersonalNote = "In the big room" };

            ActionSet loaded = new ActionSet(saved.ConvertToString());

            Assert.Equal("Meeting", loaded.Description);
            Assert.True(loaded.Shift);
            Assert.True(loaded.Ctrl);
            Assert.True(loaded.Alt);
            Assert.True(loaded.Win);
            Assert.Equal("M", loaded.Hotkey);
            Assert.True(loaded.ChgState);
            Assert.Equal("In A Meeting", loaded.NewState);
            Assert.True(loaded.ChgPn);
            Assert.Equal("In the big room", loaded.PersonalNote);
        }

        [Fact]
        public void EmptyDefaultSettingIsAnEmptyActionSet()
        {
            ActionSet empty = new ActionSet(HIDnLync.Properties.Settings.Default.ActionSet0);

            Assert.Equal("", empty.Hotkey);
            Assert.False(empty.Shift || empty.Ctrl || empty.Alt || empty.Win);
            Assert.Equal("", empty.Description);
            Assert.Equal("", empty.NewState);
            Assert.Equal("", empty.PersonalNote);
        }
    }
}
