/*
 * Checks that resources looked up by name are embedded in the assembly under those names, by
 * listing the keys of each manifest resource stream.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Resources.Extensions;
using Xunit;

namespace HIDnLync.Tests
{
    public class ResourcesTests
    {
        private static string[] Keys(string resourceName, bool preserialized)
        {
            Stream stream = typeof(LyncController).Assembly.GetManifestResourceStream(resourceName);
            Assert.NotNull(stream);
            // The Properties.Resources stream is opened with DeserializingResourceReader, as its
            // entries are written preserialized; the WPF g.resources stream uses the plain
            // ResourceReader.
            IResourceReader reader = preserialized ? (IResourceReader)new DeserializingResourceReader(stream) : new ResourceReader(stream);
            using (reader)
            {
                return reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToArray();
            }
        }

        [Fact]
        public void TrayIconIsWhereTheMainWindowLooksItUp()
        {
            Assert.Contains("HIDnLync", Keys("HIDnLync.Properties.Resources.resources", true));
        }

        [Fact]
        public void DialogImagesAreWhereCustomDlgBoxLooksThemUp()
        {
            string[] keys = Keys("HIDnLync.g.resources", false);

            // WPF stores compiled resources under lowercased relative paths, which is why these
            // keys are all lower case.
            Assert.Contains("hidnlync/resources/info_48x48_72.png", keys);
            Assert.Contains("hidnlync/resources/error_48x48_72.png", keys);
            Assert.Contains("hidnlync/resources/warn_48x48_72.png", keys);
        }
    }
}
