using System;
using System.IO;

namespace RSSAutoGen.Tests
{
    /// <summary>
    /// A new folder under the temporary folder for each test, deleted after it.
    /// </summary>
    public abstract class TemporaryFolder : IDisposable
    {
        /// <summary>
        /// One Guid per instance; xUnit builds a new instance for each test. The folder is not
        /// created here.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "rssautogen-test-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // A test that never writes leaves no folder behind.
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
