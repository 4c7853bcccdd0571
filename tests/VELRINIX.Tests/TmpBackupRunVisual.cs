using System;
using System.Drawing;
using System.IO;
using Bratadex.TeltaNix;
using Xunit;

namespace VELRINIX.Tests
{
    public class TmpBackupRunVisual
    {
        [Fact]
        public void Shot()
        {
            var t = new BackupRunTests();
            var mi = typeof(BackupRunTests).GetMethod("StartBackup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var mk = typeof(BackupRunTests).GetMethod("MakeSource", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            string src = (string)mk.Invoke(t, null);
            for (int i = 0; i < 150; i++) File.WriteAllBytes(System.IO.Path.Combine(src, "f" + i.ToString("000") + ".bin"), new byte[300000]);
            HistoryData h = (HistoryData)mi.Invoke(t, new object[] { src });
            var f = VELRINIXGlobal.BackupManagement.DispBackup(h, new Point(0, 0), null, null);
            int n = 0;
            Ui.PumpUntil(() => ++n > 60, 100000);
            Ui.PumpUntil(() => false, 1500);
            using (var bmp = new Bitmap(700, 450)) { using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(0, 0, 0, 0, new Size(700, 450)); bmp.Save("/tmp/bk-iomap/run1.png"); }
            var fld = typeof(BackupRunTests).GetField("m_bBackupDone", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.True(Ui.PumpUntil(() => (bool)fld.GetValue(t), 60000));
            Ui.PumpUntil(() => false, 500);
            using (var bmp = new Bitmap(700, 450)) { using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(0, 0, 0, 0, new Size(700, 450)); bmp.Save("/tmp/bk-iomap/run2.png"); }
            Assert.Equal('1', h.Status);
            t.Dispose();
        }
    }
}
