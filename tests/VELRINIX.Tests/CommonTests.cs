/*
 * Tests Common.GetFileList on a tree that the constructor builds in a unique folder: a.txt (3
 * bytes), sub/b.txt (5) and sub/deeper/c.txt (7). The scan fills a FileDataList, adds to the
 * counters passed by ref and returns 0 or an error code. For a missing folder, that code is also
 * set on the ErrorInfo.
 */
using System;
using System.IO;
using System.Linq;
using Bratadex.Velrinix.Data;
using Bratadex.Velrinix.Status;
using Bratadex.Velrinix.Utils;
using Xunit;

namespace VELRINIX.Tests
{
    /// <summary>
    /// Common.GetFileList, the recursive scan behind an automatic backup.
    /// </summary>
    public class CommonTests
    {
        private readonly string m_strRoot;

        public CommonTests()
        {
            TestHome.Init();
            // A new GUID name for each instance keeps the tests from seeing each other's trees.
            m_strRoot = Path.Combine(TestHome.Dir, "scan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(m_strRoot, "sub", "deeper"));
            File.WriteAllText(Path.Combine(m_strRoot, "a.txt"), "abc");
            File.WriteAllText(Path.Combine(m_strRoot, "sub", "b.txt"), "bcdef");
            File.WriteAllText(Path.Combine(m_strRoot, "sub", "deeper", "c.txt"), "cdefghi");
        }

        [Fact]
        public void RecursiveScanListsEverythingAndCountsFilesAndSize()
        {
            bool bCancel = false;
            int nFileCount = 0;
            long nFileSize = 0;
            FileDataList lst = FileDataList.Create();

            // The counters cover files only, 3+5+7 = 15 bytes, while the list also holds both
            // folders, five entries in all.
            Assert.Equal(0, Common.GetFileList(m_strRoot, true, true, true, ref bCancel, ref nFileCount, ref nFileSize, lst, ErrorInfo.Create()));

            Assert.Equal(3, nFileCount);
            Assert.Equal(15, nFileSize);
            Assert.Equal(new[] { "a.txt", "b.txt", "c.txt", "deeper", "sub" }, lst.Select(fd => fd.FileName).OrderBy(s => s).ToArray());
            Assert.Equal(7, lst.Single(fd => fd.FileName == "c.txt").FileSize);
        }

        [Fact]
        public void ScanStopsWith1803WhenCancelled()
        {
            // A cancel flag set before the call ends the scan with 1803, with nothing listed or
            // counted.
            bool bCancel = true;
            int nFileCount = 0;
            long nFileSize = 0;
            FileDataList lst = FileDataList.Create();

            Assert.Equal(1803, Common.GetFileList(m_strRoot, true, true, true, ref bCancel, ref nFileCount, ref nFileSize, lst, ErrorInfo.Create()));
            Assert.Empty(lst);
            Assert.Equal(0, nFileCount);
        }

        [Fact]
        public void MissingFolderGives1201()
        {
            bool bCancel = false;
            int nFileCount = 0;
            long nFileSize = 0;
            ErrorInfo ei = ErrorInfo.Create();

            // The folder does not exist.
            Assert.Equal(1201, Common.GetFileList(Path.Combine(m_strRoot, "none"), true, true, true, ref bCancel, ref nFileCount, ref nFileSize, FileDataList.Create(), ei));
            Assert.Equal(1201, ei.ErrorCode);
        }
    }
}
