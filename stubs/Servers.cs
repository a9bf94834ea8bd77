// Stand-in for the development server (not rebuilt here): it serves the files of a local folder,
// named by the DEV_SERVER_ROOT environment variable (default: the folder "server" beside the
// program).
using System;
using System.IO;
using System.Windows.Forms;

namespace Servers
{
    public static class FileServer
    {
        public static string Root =>
            Environment.GetEnvironmentVariable("DEV_SERVER_ROOT") ?? Path.Combine(Application.StartupPath, "server");

        /// <summary>The bytes of the named file, or null when the server does not hold it.</summary>
        public static byte[] Get(string name)
        {
            string path = Path.Combine(Root, name);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}
