/*
 * Drives WinForms from the test thread. The static constructor starts a 100 ms WinForms timer
 * whose ticks run Answer, so dialogs are answered only while messages are pumped, either in Pump
 * or in a modal loop a click opened. Get, Call and All reach private members and nested controls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace OfflineLesson.Tests
{
    /// <summary>在测试线程上驱动窗体：处理消息，并应答弹出的对话框（消息框、打开文件框等）</summary>
    public static class Ui
    {
        /// <summary>弹出过的消息框的文字</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>其他弹出窗体的处理，每次计时都会调用</summary>
        public static Action<Form> OnDialog = f => { };

        /// <summary>
        /// Used once: cleared as soon as an open-file dialog is filled.
        /// </summary>
        public static string OpenFileName;

        static Ui()
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => Answer();
            timer.Start();
        }

        public static bool Pump(Func<bool> until, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Checked once more after the loop, so a condition met at the timeout still counts; a
            // timeout returns false instead of throwing.
            return until();
        }

        public static void Wait(int ms)
        {
            Pump(() => false, ms);
        }

        public static T Get<T>(object target, string name)
        {
            // GetField skips private fields of base classes, so the loop climbs BaseType; a name
            // that no class declares ends in a NullReferenceException.
            var type = target.GetType();
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null) type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        private static void Answer()
        {
            // Copied first, since closing forms changes OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!form.Visible) continue;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(Get<string>(form, "msgbox_text"));
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                }
                else if (form.GetType().Name == "DialogForm" && OpenFileName != null)
                {
                    All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = OpenFileName;
                    OpenFileName = null;
                    All(form).OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }
                else
                {
                    // Reached on every tick while a form stays visible, so handlers must tolerate
                    // repeats.
                    OnDialog(form);
                }
            }
        }
    }
}
