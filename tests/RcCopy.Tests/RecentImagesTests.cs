/*
 * Tests CopyHelper's recent-images list, kept in Settings.Default.ImageCollection, and its
 * MainGIPath lookup. xUnit builds a new instance for each test, so each test gets its own
 * temporary folder and starts from an empty, saved list. A numbered part such as "disc (2).gi" is
 * expected to be stored as "disc.gi" only when that file exists. The list is expected to keep the
 * newest entry first, hold each file once, and keep at most ten entries.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using Valletra.RCPlugin.Copy;
using Valletra.RCPlugin.Copy.Properties;
using Xunit;

namespace RcCopy.Tests
{
    /// <summary>The recent-images list kept by CopyHelper in the user settings.</summary>
    public class RecentImagesTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps each instance's folder apart, so files written by one test cannot satisfy
        /// another test's existence check.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "RcCopyTests-" + Guid.NewGuid().ToString("N"));

        public RecentImagesTests()
        {
            Directory.CreateDirectory(_folder);
            // The list is emptied and saved first so that entries from an earlier test or run do
            // not shift the expected order or count.
            Settings.Default.ImageCollection = new StringCollection();
            Settings.Default.Save();
        }

        public void Dispose()
        {
            // Recursive delete, because some tests write files such as disc.gi into the folder.
            Directory.Delete(_folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(_folder, name);
        }

        [Fact]
        public void NumberedPartIsStoredAsTheMainImageWhenThatExists()
        {
            // The main image must exist on disk for the numbered part to be replaced by it.
            File.WriteAllText(PathOf("disc.gi"), "main");

            CopyHelper.AddImageFileToImageCollection(PathOf("disc (2).gi"));

            Assert.Equal(new[] { PathOf("disc.gi") }, Settings.Default.ImageCollection.Cast());
        }

        [Fact]
        public void NumberedPartIsStoredAsGivenWithoutTheMainImage()
        {
            CopyHelper.AddImageFileToImageCollection(PathOf("disc (2).gi"));

            Assert.Equal(new[] { PathOf("disc (2).gi") }, Settings.Default.ImageCollection.Cast());
        }

        /// <summary>
        /// The cases cover a number of zero, a name with only the number, and an extension other
        /// than .gi; each is expected to come back as given.
        /// </summary>
        [Theory]
        [InlineData("disc (0).gi")]
        [InlineData("(2).gi")]
        [InlineData("disc (2).iso")]
        public void NamesThatAreNotNumberedPartsComeBackUnchanged(string name)
        {
            Assert.Equal(PathOf(name), CopyHelper.MainGIPath(PathOf(name)));
        }

        [Fact]
        public void NoPathGivesNoPath()
        {
            Assert.Null(CopyHelper.MainGIPath(null));
        }

        [Fact]
        public void NewestImageIsFirstAndEachFileStandsOnce()
        {
            // A relative name is resolved against the current directory by Path.GetFullPath, so
            // its entry and the full-path entry name the same file.
            string relative = "recent-" + Guid.NewGuid().ToString("N") + ".iso";
            CopyHelper.AddImageFileToImageCollection(PathOf("a.iso"));
            CopyHelper.AddImageFileToImageCollection(Path.GetFullPath(relative));
            CopyHelper.AddImageFileToImageCollection(PathOf("b.iso"));
            CopyHelper.AddImageFileToImageCollection(PathOf("A.ISO"));
            CopyHelper.AddImageFileToImageCollection(relative);

            // A.ISO replaced a.iso, so names are matched without regard to case and the newest
            // spelling is kept. The relative entry replaced its full-path form and kept the
            // spelling last given.
            Assert.Equal(new[] { relative, PathOf("A.ISO"), PathOf("b.iso") }, Settings.Default.ImageCollection.Cast());
        }

        [Fact]
        public void ListKeepsTheTenNewest()
        {
            // Twelve adds: 0.iso and 1.iso are dropped, leaving 11.iso first down to 2.iso last.
            for (int i = 0; i < 12; i++)
                CopyHelper.AddImageFileToImageCollection(PathOf(i + ".iso"));

            StringCollection images = Settings.Default.ImageCollection;
            Assert.Equal(10, images.Count);
            Assert.Equal(PathOf("11.iso"), images[0]);
            Assert.Equal(PathOf("2.iso"), images[9]);
        }
    }

    internal static class StringCollectionExtensions
    {
        /// <summary>
        /// Copies the items in order into an array, so Assert.Equal compares them one by one.
        /// </summary>
        public static string[] Cast(this StringCollection collection)
        {
            string[] items = new string[collection.Count];
            collection.CopyTo(items, 0);
            return items;
        }
    }
}
