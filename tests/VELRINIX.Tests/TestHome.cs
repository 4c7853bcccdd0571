using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program keeps static state (VELRINIXGlobal), so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VELRINIX.Tests
{
    /// <summary>
    /// Points the settings, data and log folders (old-format files too) at a fresh temporary folder,
    /// once per test run.
    /// </summary>
    public static class TestHome
    {
        private static string s_strDir;

        public static string Dir { get { Init(); return s_strDir; } }

        public static void Init()
        {
            // Workers' completion handlers run on the test's own thread, through its message
            // loop, as they do in the program (xunit's context would run them on other threads).
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            }
            if (null != s_strDir) return;
            s_strDir = Path.Combine(Path.GetTempPath(), "velrinix-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(s_strDir);
            Environment.SetEnvironmentVariable("HOME", s_strDir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(s_strDir, ".config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(s_strDir, ".local", "share"));
            // The old (SJIS) files live beside the program unless its VirtualStore mirror exists;
            // the mirror puts them in the test folder too.
            string strModuleDir = Bratadex.TeltaNix.Path.GetModuleDirPath();
            Directory.CreateDirectory(Path.Combine(Bratadex.TeltaNix.Path.GetVirtualStoreDirPath(),
                strModuleDir.Substring(Path.GetPathRoot(strModuleDir).Length)));
        }
    }
}
