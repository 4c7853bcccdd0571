using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace VELRINIX.Tests
{
    /// <summary>
    /// Test helpers for the program's forms: pump the message loop, and answer the program's
    /// message boxes (VELRINIXCommon.Display*) so that a test is never left waiting on a dialog.
    /// </summary>
    public sealed class Ui : IDisposable
    {
        /// <summary>Texts of the message boxes shown while this watcher ran, in order.</summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>The button a Yes/No box is answered with.</summary>
        public DialogResult Answer = DialogResult.Yes;

        private readonly Timer m_timer = new Timer();

        public Ui()
        {
            m_timer.Interval = 50;
            m_timer.Tick += (s, e) => CloseMessageBoxes();
            m_timer.Start();
        }

        private void CloseMessageBoxes()
        {
            foreach (Form form in new List<Form>(ToList(Application.OpenForms)))
            {
                if ("MessageBoxForm" != form.GetType().Name) continue;
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                FieldInfo buttons = form.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic);
                Messages.Add((string)text.GetValue(form));
                bool yesNo = MessageBoxButtons.YesNo == (MessageBoxButtons)buttons.GetValue(form);
                form.DialogResult = yesNo ? Answer : DialogResult.OK;
            }
        }

        private static IEnumerable<Form> ToList(FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }

        /// <summary>Pumps the message loop until the condition holds; false after the timeout.</summary>
        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 30000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>The control of that name on the form, once it exists.</summary>
        public static T Ctl<T>(Control parent, string strName) where T : Control
        {
            Control[] ary = null;
            Assert.True(PumpUntil(() => 0 < (ary = parent.Controls.Find(strName, true)).Length), strName);
            return (T)ary[0];
        }

        /// <summary>Clicks the named button once it is enabled.</summary>
        public static void Click(Control parent, string strName)
        {
            Button btn = Ctl<Button>(parent, strName);
            Assert.True(PumpUntil(() => btn.Enabled), strName);
            btn.PerformClick();
        }

        /// <summary>The visible open form of exactly that type, once it is shown.</summary>
        public static Form Shown(Type typ)
        {
            Form form = null;
            Assert.True(PumpUntil(() => null != (form = ToList(Application.OpenForms).FirstOrDefault(f => typ == f.GetType() && f.Visible))), typ.Name);
            return form;
        }

        public static T Shown<T>() where T : Form
        {
            return (T)Shown(typeof(T));
        }

        /// <summary>Waits until the form's private worker of that name has finished.</summary>
        public static void Idle(Form form, string strWorker)
        {
            System.ComponentModel.BackgroundWorker bw = (System.ComponentModel.BackgroundWorker)form.GetType().GetField(strWorker, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            Assert.True(PumpUntil(() => !bw.IsBusy), strWorker);
        }

        /// <summary>Waits until every worker of the form has finished.</summary>
        public static void Idle(Form form)
        {
            foreach (FieldInfo fi in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (typeof(System.ComponentModel.BackgroundWorker) == fi.FieldType) Idle(form, fi.Name);
            }
        }

        /// <summary>True when a message box with the text of this error code was shown.</summary>
        public bool Showed(int nErrorCode)
        {
            return Messages.Contains(Bratadex.Utils.BaseError.GetErrorMessage(nErrorCode));
        }

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
