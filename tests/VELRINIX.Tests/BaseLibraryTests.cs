/*
 * Tests the base library's preferences, daily logs, code-page conversion and time helpers in the
 * shared test home that TestHome.Init prepares. Preferences are cached in a private static field.
 * The tests that change the preference file clear that cache by reflection, so the next
 * GetPreference reads the file again. The log test writes a 5-day term and seeds dated logs. It
 * then checks that both writers add to today's file and that afterwards the log beyond the term is
 * gone.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Bratadex.Utils;
using Xunit;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The base library (Bratadex): daily logs and their rotation, preferences, code-page
    /// conversion and time parsing.
    /// </summary>
    public class BaseLibraryTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so TestHome.Init runs before every test.
        /// </summary>
        public BaseLibraryTests()
        {
            TestHome.Init();
        }

        /// <summary>Drops the cached preferences so the next GetPreference reads the file again.</summary>
        private static void ResetPreferenceCache()
        {
            // The field is static, so the target is null. If the field were renamed, GetField
            // would return null and this call would throw.
            typeof(BasePreference).GetField("_model", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static string DailyLog(DateTime dt)
        {
            // For 5 January 2024 this gives FBSU_20240105.log in the log folder.
            return Path.Combine(BaseLogUtil.DirPath, "FBSU_" + dt.ToString("yyyyMMdd") + ".log");
        }

        [Fact]
        public void PreferencesAreCreatedAndReadOnFirstRun()
        {
            // With the folder gone and the cache empty, GetPreference must create the file with
            // the default term of 90.
            if (Directory.Exists(BasePreference.ParentPath)) Directory.Delete(BasePreference.ParentPath, true);
            ResetPreferenceCache();

            Assert.Equal(90, BasePreference.GetPreference().LogRotateTerm);
            Assert.Equal("LogRotateTerm:90", File.ReadAllText(BasePreference.FilePath).Trim());
        }

        [Fact]
        public void LogWritersAppendToTodaysFileAndRotationRemovesOldLogs()
        {
            Directory.CreateDirectory(BasePreference.ParentPath);
            // Counting today as day 0, the log from 6 days ago falls outside a 5-day term and the
            // one from 5 days ago does not, so only the first may be removed.
            File.WriteAllText(BasePreference.FilePath, "LogRotateTerm:5\n");
            ResetPreferenceCache();
            Directory.CreateDirectory(BaseLogUtil.DirPath);
            string strOld = DailyLog(DateTime.Today.AddDays(-6));
            string strRecent = DailyLog(DateTime.Today.AddDays(-5));
            File.WriteAllText(strOld, "old\r\n");
            File.WriteAllText(strRecent, "recent\r\n");
            // With today's log removed, the two writes are its only lines, whatever earlier tests
            // logged.
            File.Delete(DailyLog(DateTime.Today));

            // Both writers return 0 on success. BaseLog2 writes tab-separated fields, then the
            // login id and each name/value pair, so 404L shows as 404.
            Assert.Equal(0, BaseLog.WriteErrorLog("Test.cpp", "Test::Log", 10, BaseError.GetErrorMessage(1101)));
            Assert.Equal(0, BaseLog2.WriteErrorLog("Test.cpp", "Test::Log2", 20, BaseError.GetErrorMessage(1201), "user1", new object[] { "folderName", "写真", "statusCode", 404L }));

            string[] arrLine = File.ReadAllLines(DailyLog(DateTime.Today));
            Assert.Equal(2, arrLine.Length);
            Assert.EndsWith("] Test::Log:10 " + BaseError.GetErrorMessage(1101), arrLine[0]);
            Assert.EndsWith("\tTest::Log2\t20\t" + BaseError.GetErrorMessage(1201) + "\tloginId:user1\tfolderName:写真\tstatusCode:404", arrLine[1]);
            Assert.False(File.Exists(strOld));
            Assert.True(File.Exists(strRecent));
            // Later tests must not keep the 5-day term.
            ResetPreferenceCache();
        }

        [Fact]
        public unsafe void CodePageConversionsRoundTripJapaneseText()
        {
            const string strText = "日本語のファイル名.txt";
            uint nBytes = 0;
            byte[] arrAnsi;
            fixed (char* pText = strText)
            {
                // This call only measures. nBytes gets the byte count including the closing NUL,
                // and the buffer is sized from it.
                Assert.True(Bratadex.Api.String.RequiredBytesOnLPSTR(pText, &nBytes));
                arrAnsi = new byte[nBytes];
                fixed (byte* pAnsi = arrAnsi)
                {
                    // One byte short must fail, which shows that the count includes the NUL.
                    Assert.False(Bratadex.Api.String.ToLPSTR(pText, (sbyte*)pAnsi, nBytes - 1));
                    Assert.True(Bratadex.Api.String.ToLPSTR(pText, (sbyte*)pAnsi, nBytes));
                }
                // The UTF-8 count also includes a closing NUL, hence the +1.
                Assert.Equal(Encoding.UTF8.GetByteCount(strText) + 1, Bratadex.Api.String.RequiredBytesUTF16ToUTF8(pText));
            }
            // Code page 932 (Shift-JIS): two bytes a kanji, "日" is 0x93 0xFA, and a closing NUL.
            Assert.Equal(23u, nBytes);
            Assert.Equal(new byte[] { 0x93, 0xFA }, new[] { arrAnsi[0], arrAnsi[1] });

            // The extra char holds the NUL, so the rebuilt string ends in \0.
            char[] arrBack = new char[strText.Length + 1];
            // The appended NUL ends the input for the pointer-based count, which again includes
            // it.
            byte[] arrUtf8 = Encoding.UTF8.GetBytes(strText + "\0");
            fixed (byte* pAnsi = arrAnsi, pUtf8 = arrUtf8)
            fixed (char* pBack = arrBack)
            {
                Assert.True(Bratadex.Api.String.ToLPTSTR((sbyte*)pAnsi, pBack, (uint)arrBack.Length));
                Assert.Equal(strText.Length + 1, Bratadex.Api.String.RequiredCountUTF8ToUTF16((sbyte*)pUtf8));
            }
            Assert.Equal(strText + "\0", new string(arrBack));
        }

        [Fact]
        public void GetDateTimeParsesHistoryTextAndRejectsBadText()
        {
            // Exactly 14 digits are read as yyyyMMddHHmmss. Empty, null, 13 digits and month 13
            // all give null rather than an exception.
            Assert.Equal(new DateTime(2024, 1, 5, 9, 3, 7), (DateTime)Bratadex.Api.Time.GetDateTime("20240105090307"));
            Assert.Null(Bratadex.Api.Time.GetDateTime(""));
            Assert.Null(Bratadex.Api.Time.GetDateTime(null));
            Assert.Null(Bratadex.Api.Time.GetDateTime("2024010509030"));
            Assert.Null(Bratadex.Api.Time.GetDateTime("20241305090307"));
        }

        [Fact]
        public void GetTime32IsNowInUnixSeconds()
        {
            // This is whole seconds since the Unix epoch in UTC. The ±2 window covers truncation
            // and the gap between the two clock reads.
            long nNow = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            Assert.InRange(Bratadex.Api.Time.GetTime32(), nNow - 2, nNow + 2);
        }
    }
}
