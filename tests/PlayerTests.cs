/*
 * End-to-end tests of the player window on the test thread. Each fact gets a freshly shown
 * PlayForm and opens lessons through the 打开 menu, with Ui.OpenFileName answering the file dialog.
 * It then waits with Ui.Pump until the VLC control, or a private field read by reflection, reaches
 * the expected state. Message box texts collect in Ui.Messages and other dialogs' type names in
 * _dialogs. Dispose resets Ui.OnDialog, so a test that replaced it cannot answer the next test's
 * dialogs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Mivinex.OfflineLesson.CtrLib.Viewer;
using Mivinex.OfflineLesson.MediaPlayer.Winforms;
using Mivinex.OfflineLesson.OPlayer;
using Mivinex.OfflineLesson.OPlayer.Controls;
using Mivinex.OfflineLesson.OPlayer.Forms;
using Mivinex.OfflineLesson.Utility.Enum;
using Xunit;

namespace OfflineLesson.Tests
{
    public class PlayerTests : IDisposable
    {
        private readonly PlayForm _form;
        /// <summary>
        /// Holds each dialog type name once under the constructor's handler; tests that replace
        /// OnDialog add names themselves.
        /// </summary>
        private readonly List<string> _dialogs = new List<string>();

        public PlayerTests()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            // mono 的打开文件框在上次的目录不存在时回到桌面目录，桌面目录也不存在时弹出消息框
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // Messages is static and xUnit builds a new instance per fact, so the list is emptied
            // here.
            Ui.Messages.Clear();
            // Installed before the form is built, so forms shown during start-up, such as
            // SplashForm, are recorded.
            Ui.OnDialog = f => { if (!_dialogs.Contains(f.GetType().Name)) _dialogs.Add(f.GetType().Name); };
            // The pixel splitter distances asserted in the screen-size test hold for this size.
            _form = new PlayForm { Size = new Size(1260, 780) };
            _form.Show();
        }

        public void Dispose()
        {
            Ui.OnDialog = f => { };
            _form.UxVlcControl.Stop();
            _form.Dispose();
        }

        private static IEnumerable<ToolStripMenuItem> MenuItems(PlayForm form)
        {
            var menu = (MenuStrip)Ui.Get<RibbonControl>(form, "ribbonControl1");
            // Returns the top-level items, then their direct drop-down items, one level deep; Cast
            // throws if any item is not a ToolStripMenuItem.
            return menu.Items.Cast<ToolStripMenuItem>().Concat(menu.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripMenuItem>()));
        }

        private ToolStripMenuItem Menu(string text)
        {
            // First throws when no item has the text, so a missing menu fails the test here.
            return MenuItems(_form).First(m => m.Text == text);
        }

        private void Open(string lesson)
        {
            // Set before the click so the timer can fill the file dialog whenever it appears, even
            // if the click blocks until that dialog closes.
            Ui.OpenFileName = lesson;
            Menu("打开").PerformClick();
        }

        private VlcPlayerControl Player
        {
            get { return _form.UxVlcControl; }
        }

        private void OpenAndPlay(string lesson)
        {
            Open(lesson);
            // Playing alone is not enough: Position must also pass 0.05, so playback has really
            // moved.
            Assert.True(Ui.Pump(() => Player.State == VlcPlayerControlState.Playing && Player.Position > 0.05));
        }

        private int Flag()
        {
            // Reads the private current-section index; the tests expect 0, 1 and 2 for the three
            // packed sections.
            return Ui.Get<int>(_form, "_currentFlag");
        }

        [Fact]
        public void StartsWithMenusWelcomeScreenAndTickingClock()
        {
            Assert.Contains("SplashForm", _dialogs);
            Assert.Equal(new[] { "打开", "关闭", "退出" }, Menu("文件").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            foreach (var text in new[] { "导入证书", "使用帮助", "关于我们", "学习论坛", "在线模考", "考试信息", "考试用书", "学习咨询" })
            {
                Assert.NotNull(Menu(text));
            }
            Assert.True(Ui.Get<WelcomeControl>(_form, "_welcomeControl").Visible);
            Assert.False(Ui.Get<SplitContainer>(_form, "splitContainer1").Visible);
            var clock = Ui.Get<LabelItem>(_form, "uxLabelItemTimeShow");
            string before = clock.Text;
            Assert.True(Ui.Pump(() => clock.Text != before, 2500));
        }

        [Fact]
        public void OtherProductTypeShowsTheMenusWithoutTheSiteLinks()
        {
            // mono 每次按缓存的 Configuration 生成 AppSettings：改缓存里的 Type
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var settings = ((Configuration)system.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(system)).AppSettings.Settings;
            // Changed before the form is built and restored in finally, because the cached
            // settings outlive the test and every later PlayForm reads them.
            settings["Type"].Value = "1";
            try
            {
                using (var form = new PlayForm())
                {
                    form.Show();
                    // With Type "1" the four site links are gone, leaving exactly these nine names
                    // in this order.
                    Assert.Equal(new[] { "文件", "注册", "帮助", "打开", "关闭", "退出", "导入证书", "使用帮助", "关于我们" }, MenuItems(form).Select(m => m.Text));
                }
            }
            finally
            {
                settings["Type"].Value = "0";
            }
        }

        [Fact]
        public void MenuDialogsOpenAndAnswer()
        {
            string code = null;
            var answered = new HashSet<Form>();
            Ui.OnDialog = f =>
            {
                // The timer offers a visible form on every tick, so the set makes sure each form
                // is answered only once; BeginInvoke moves the work to a later message instead of
                // running it inside the tick.
                if (!answered.Add(f)) return;
                _dialogs.Add(f.GetType().Name);
                f.BeginInvoke((MethodInvoker)(() =>
                {
                    if (f is CertForm)
                    {
                        // The code is read first because the expected first message depends on
                        // whether it was empty.
                        code = Ui.All(f).OfType<TextBox>().Single().Text;
                        Ui.All(f).OfType<ButtonX>().Single(b => b.Text == "复制").PerformClick();
                        // This cert is made for another machine, so importing it must give 证书不匹配.
                        Ui.OpenFileName = TestData.Cert("zzOtherMachine9");
                        Ui.All(f).OfType<ButtonX>().Single(b => b.Text == "导入证书").PerformClick();
                    }
                    if (f is LoginForm)
                    {
                        Ui.All(f).OfType<TextBox>().First().Text = "student";
                        Ui.All(f).OfType<TextBox>().Last().Text = "secret";
                        Ui.All(f).OfType<ButtonX>().Single(b => b.Text == "登录").PerformClick();
                    }
                    f.Close();
                }));
            };
            Menu("导入证书").PerformClick();
            Assert.Equal(code == "" ? "遇到异常情况，无法获取机器码，请联系客服人员。" : "已复制到剪贴板。", Ui.Messages[0]);
            Assert.Equal("证书不匹配", Ui.Messages[1]);

            Ui.Messages.Clear();
            Menu("学习论坛").PerformClick();
            Assert.Equal("请正确设置浏览器", Ui.Messages.Single());

            Ui.Messages.Clear();
            // Called by reflection; the expected text is MemberSignIn's refusal behind the 登录失败：
            // prefix.
            Ui.Call(_form, "ButtonItemLoginClick", _form, EventArgs.Empty);
            Assert.Equal("登录失败：无法连接会员中心，登录被拒绝。", Ui.Messages.Single());

            Menu("使用帮助").PerformClick();
            Menu("关于我们").PerformClick();
            Assert.Contains("HelpForm", _dialogs);
            Assert.Contains("CopyrightForm", _dialogs);
        }

        [Fact]
        public void OpensALessonAndPlaysItWithSectionsAndHandout()
        {
            // handout.pdf goes to the first section and the two-page handout2.pdf to the second.
            OpenAndPlay(TestData.Pack(VideoFormatType.Mp4, ".edu4", "clip.mp4", false, Path.Combine(TestData.Dir, "handout.pdf"), Path.Combine(TestData.Dir, "handout2.pdf")));
            Assert.Contains("LoadingForm", _dialogs);
            Assert.False(Ui.Get<WelcomeControl>(_form, "_welcomeControl").Visible);
            var nodes = Ui.Get<AdvTree>(_form, "uxAdvTreeTimeline").Nodes;
            // Each node's text is the hh:mm:ss offset, and its first cell is the section name.
            Assert.Equal(new[] { "00:00:00 第一节", "00:00:02 第二节", "00:00:04 第三节" }, nodes.Select(n => n.Text + " " + n.Cells[0].Text));
            var handoutPanel = Ui.Get<SplitContainer>(_form, "splitContainer1").Panel2;
            var pdf = handoutPanel.Controls.OfType<PdfViewer>().Single();
            Assert.NotNull(Ui.All(pdf).OfType<PictureBox>().Single().Image);
            var remaining = Ui.Get<LabelX>(_form, "uxLabelProcessPlay");
            string before = remaining.Text;
            Assert.True(Ui.Pump(() => remaining.Text != before && Ui.Get<ProgressBarX>(_form, "uxProgressBarPlay").Value > 10));
            // Reaching the 2-second mark must move both the tree selection and the current section
            // to the second section.
            Assert.True(Ui.Pump(() => Ui.Get<AdvTree>(_form, "uxAdvTreeTimeline").SelectedIndex == 1 && Flag() == 1));
            // 第二节的讲义是两页的 handout2.pdf
            Assert.True(Ui.Pump(() => Ui.All(pdf).OfType<PictureBox>().Count() == 2));

            // Closing stops VLC and shows the welcome screen; the same form must then open a
            // lesson whose HTML handout is shown by a lone HtmlViewer.
            Menu("关闭").PerformClick();
            Assert.Equal(VlcPlayerControlState.Stopped, Player.State);
            Assert.True(Ui.Get<WelcomeControl>(_form, "_welcomeControl").Visible);

            string html = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
            File.WriteAllText(html, "<html><body>讲义</body></html>");
            OpenAndPlay(TestData.Pack(VideoFormatType.Mp4, ".edu4", "clip.mp4", false, html));
            Assert.True(Ui.Pump(() => handoutPanel.Controls.Count == 1 && handoutPanel.Controls[0] is HtmlViewer));
        }

        [Fact]
        public void PlaybackControlsDoWhatTheySay()
        {
            OpenAndPlay(TestData.Pack(VideoFormatType.Mp4, ".edu4", "clip.mp4"));
            // buttonX3 steps back and buttonX4 forward; past either end only a message appears, so
            // the later message is read with Last.
            Ui.Get<ButtonX>(_form, "buttonX3").PerformClick();
            Assert.Equal("已经是最前面一节", Ui.Messages.Single());
            Ui.Get<ButtonX>(_form, "buttonX4").PerformClick();
            Assert.True(Ui.Pump(() => Flag() == 1));
            Ui.Get<ButtonX>(_form, "buttonX4").PerformClick();
            Assert.True(Ui.Pump(() => Flag() == 2));
            Ui.Get<ButtonX>(_form, "buttonX4").PerformClick();
            Assert.Equal("已经是最后一节", Ui.Messages.Last());
            Ui.Get<ButtonX>(_form, "buttonX3").PerformClick();
            Assert.True(Ui.Pump(() => Flag() == 1));

            var tree = Ui.Get<AdvTree>(_form, "uxAdvTreeTimeline");
            // Handlers are called by reflection: double-clicking the first node seeks to section
            // 0, and a click at half the bar's width seeks to 2.9 seconds or later.
            Ui.Call(_form, "UxAdvTreeTimelineNodeDoubleClick", tree, new TreeNodeMouseEventArgs(tree.Nodes[0]));
            Assert.True(Ui.Pump(() => Flag() == 0 && Player.Time.TotalSeconds < 1.5));
            var bar = Ui.Get<ProgressBarX>(_form, "uxProgressBarPlay");
            Ui.Call(bar, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, bar.Width / 2, 2, 0));
            Assert.True(Ui.Pump(() => Player.Time.TotalSeconds >= 2.9));

            Ui.Get<ButtonX>(_form, "uxButtonPlay").PerformClick();
            Assert.True(Ui.Pump(() => Player.State == VlcPlayerControlState.Paused));
            Ui.Get<ButtonX>(_form, "uxButtonPlay").PerformClick();
            Assert.True(Ui.Pump(() => Player.State == VlcPlayerControlState.Playing));
            Ui.Get<ComboBox>(_form, "cmbBoxPlayRate").SelectedIndex = 2;
            // Rate index 2 and volume 80 are checked without pumping, so they must reach VLC as
            // soon as they are set.
            Assert.Equal(1.5f, Player.Rate);
            Ui.Get<Slider>(_form, "uxSliderVolume").Value = 80;
            Assert.Equal(80, Player.Volume);
            Ui.Get<ButtonX>(_form, "uxButtonStop").PerformClick();
            Assert.True(Ui.Pump(() => Player.State == VlcPlayerControlState.Stopped));
        }

        [Fact]
        public void ScreenSizeGoesFrom25To50ToFullScreenAndBack()
        {
            OpenAndPlay(TestData.Pack(VideoFormatType.Mp4, ".edu4", "clip.mp4"));
            var split = Ui.Get<SplitContainer>(_form, "splitContainer1");
            var button = Ui.Get<ButtonX>(_form, "uxButtonScreenSize");
            Assert.Equal(475, split.SplitterDistance);
            button.PerformClick();
            Assert.Equal(800, split.SplitterDistance);
            bool fullScreenPlaying = false;
            Ui.OnDialog = f =>
            {
                var full = f as FullScreenForm;
                if (full == null) return;
                // The third screen state is a FullScreenForm: the player must sit in its video
                // panel and keep playing, and the handler then posts Close.
                fullScreenPlaying = Player.Parent == full.videoPanel_ScreenForm && Player.State == VlcPlayerControlState.Playing;
                full.BeginInvoke((MethodInvoker)full.Close);
            };
            button.PerformClick();
            // Asserted without pumping because the click returns only after the full-screen form
            // has closed; the split and the player's parent are then back as before.
            Assert.True(fullScreenPlaying);
            Assert.Equal(475, split.SplitterDistance);
            Assert.Equal("panel2", Player.Parent.Name);
        }

        [Fact]
        public void BadPackagesGiveTheirMessageAndReturnToWelcome()
        {
            string damaged = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".edu4");
            File.WriteAllBytes(damaged, new byte[100]);
            string licensed = TestData.Pack(VideoFormatType.Mp4, ".edu4", "c1234-5-clip.mp4");
            foreach (var lesson in new[] { damaged, licensed })
            {
                int count = Ui.Messages.Count;
                Open(lesson);
                // Waits for one more message than before and, on timeout, reports all messages.
                Assert.True(Ui.Pump(() => Ui.Messages.Count > count), lesson + ": " + string.Join("|", Ui.Messages));
                Assert.True(Ui.Get<WelcomeControl>(_form, "_welcomeControl").Visible);
            }
            // The damaged file yields the invalid-package message, and the licensed one the read
            // error with UnknownFile's numeric code.
            Assert.Equal(new[] { "无效的离线课程包", "无法读取包，错误码：" + (int)PackageStatus.UnknownFile }, Ui.Messages);
        }
    }
}
