/*
 * Checks that TempFileCollection creates a file with the requested extension inside its own
 * BasePath folder, and that disposing the collection deletes the whole folder, not only the file.
 */
using System.IO;
using Evdania.Kostra.Common;
using Xunit;

namespace Kostra.Tests
{
    public class CommonTests
    {
        [Fact]
        public void TempFileCollection_CreatesFilesInItsFolderAndRemovesThemOnDispose()
        {
            string basePath;
            using (var temp = new TempFileCollection())
            {
                basePath = temp.BasePath;
                string name = temp.AddCreateTempfile("xml");
                Assert.EndsWith(".xml", name);
                Assert.True(File.Exists(Path.Combine(basePath, name)));
            }
            Assert.False(Directory.Exists(basePath));
        }
    }
}
