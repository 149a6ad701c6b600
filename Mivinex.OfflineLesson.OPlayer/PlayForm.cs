using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DZ.MediaPlayer.Vlc.Io;
using DZ.MediaPlayer.Vlc.MediaInfo;
using log4net;
using Mivinex.OfflineLesson.ApiLib;
using Mivinex.OfflineLesson.CtrLib.Viewer;
using Mivinex.OfflineLesson.MediaPlayer.Winforms;
using Mivinex.OfflineLesson.OPlayer.Classes;
using Mivinex.OfflineLesson.OPlayer.Controls;
using Mivinex.OfflineLesson.OPlayer.Forms;
using Mivinex.OfflineLesson.OPlayer.Properties;
using Mivinex.OfflineLesson.PackLib;
using Mivinex.OfflineLesson.Utility;
using Mivinex.OfflineLesson.Utility.Enum;
using Mivinex.OfflineLesson.Utility.Lesson;

namespace Mivinex.OfflineLesson.OPlayer {
    /// <summary>
    /// Holds one lesson at a time: _packageInfo, _timelineDict and _currentFlag describe the open
    /// lesson and are replaced by each Open, while the two handout viewers and the player control
    /// are created once and live as long as the window.
    /// </summary>
    public class PlayForm : DevComponents.DotNetBar.Office2007RibbonForm {
        
        /// <summary>
        /// Records exceptions caught by the timeline double-click and handout-switching handlers,
        /// which otherwise fail without any visible message.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PlayForm));

        /// <summary>
        /// Message shown by each web-link menu handler when starting its link with the shell's
        /// default handler throws.
        /// </summary>
        private const string IeErrorString = "请正确设置浏览器";

        /// <summary>
        /// The four size icons are loaded once and kept because screenSizeDict is looked up with
        /// the button's current Image, so the button must hold these exact instances for
        /// UxVideoScreenSizeChanged to recognise its state.
        /// </summary>
        private Bitmap _screenSize100PBitmap;
        private Bitmap _screenSize25PBitmap;
        private Bitmap _screenSize50PBitmap;
        private Bitmap _screenSize75PBitmap;

        /// <summary>
        /// Created on the first switch to full screen and reused after that; the video control is
        /// moved into it and back again.
        /// </summary>
        private FullScreenForm _fullScreenForm;

        /// <summary>
        /// Background worker running OpenLesson; a later open, the close item and exit each wait at
        /// most 100 ms for it before going on.
        /// </summary>
        private Thread _lessonThread;

        protected LessonFormType LessonFormType;

        /// <summary>
        /// 加载窗体
        /// </summary>
        private LoadingForm _loadingForm;

        /// <summary>
        /// 欢迎界面
        /// </summary>
        private WelcomeControl _welcomeControl;

        #region 播放器用到的一些组件

        /// <summary>
        /// Created disabled; the progress bar's mouse-move handler enables it and fills it with the
        /// section under the pointer.
        /// </summary>
        private SuperTooltip _uxSuperTooltipPlayProcessBar;
        #endregion 播放器用到的一些组件

        #region 播放课程用到的变量、对象等

        /// <summary>
        /// packageInfo 包数据对象
        /// </summary>
        private PackageInfo _packageInfo;

        /// <summary>
        /// 课程总长度
        /// </summary>
        private TimeSpan _totalTimeSpan;

        /// <summary>
        /// 当前课程进度
        /// </summary>
        private TimeSpan _currentTimeSpan;

        /// <summary>
        /// 当前Flag,自动滚动后的课程进行对象
        /// </summary>
        private int _currentFlag;

        /// <summary>
        /// 时间轴字典（节点，值）
        /// </summary>
        private Dictionary<int, LessonPosition> _timelineDict;

        /// <summary>
        /// 浏览器类
        /// </summary>
        private Dictionary<int, Control> _viewerDict;

        /// <summary>
        /// 播放速度的Combox数据表
        /// </summary>
        private DataTable _playRateDt;

        #endregion 播放课程用到的变量、对象等

        /// <summary>
        /// Background thread of the latest LoadViewer call; the next call waits up to 100 ms for it
        /// before starting another.
        /// </summary>
        private Thread _handoutThread;

        /// <summary>
        /// Maps each size icon to a screen state, so the icon shown on uxButtonScreenSize doubles
        /// as the state of the size toggle.
        /// </summary>
        private Dictionary<Image, VideoScreenType> screenSizeDict;

        /// <summary>
        /// Created in the constructor and shown modally from PlayForm_Load.
        /// </summary>
        private readonly SplashForm _splashForm;

        #region 属性

        /// <summary>
        /// Media input for the opened lesson video; Open sets it and Play reuses it to restart
        /// playback from the stopped state.
        /// </summary>
        public MediaInput Media { get; private set; }
        /// <summary>
        /// Filled by Open from MediaInfo; LoadTimelines takes the lesson duration from its
        /// DurationMilliseconds, so it must be set before the timeline is built.
        /// </summary>
        public BasicVideoInformation VideoInformation { get; private set; }

        #endregion 属性

        #region Events

        public delegate void OnPositionChangedDelegateHandler(object sender, PositionEventArgs e);

        /// <summary>
        /// Raised by UxVlcControlTimeChanged when playback enters a different timeline entry;
        /// InitPlayer subscribes UxVlcPlayer_OnPositionChanged to it.
        /// </summary>
        public event OnPositionChangedDelegateHandler OnPositionChanged;

        /// <summary>
        /// Copies the event to a local first, so a handler removed between the null check and the
        /// call cannot lead to invoking null.
        /// </summary>
        public void OnOnPositionChanged(PositionEventArgs e)
        {
            var handler = OnPositionChanged;
            if (handler != null) handler(this, e);
        }

        #endregion 委托事件

        #region 初始化及设置窗体

        /// <summary>
        /// 构造函数
        /// </summary>
        public PlayForm()
        {
            // Controls must exist before InitForm configures them, so the designer setup runs
            // first.
            InitializeComponent();
            DwCertMgr.LoadCertStore();
            InitForm();
            _splashForm = new SplashForm();
        }

        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitForm()
        {
            // Loaded once so the same instances serve both as button images and as screenSizeDict
            // keys.
            _screenSize25PBitmap = Resources.screen_25_32x26;
            _screenSize50PBitmap = Resources.screen_50_32x26;
            _screenSize75PBitmap = Resources.screen_75_32x26;
            _screenSize100PBitmap = Resources.screen_100_32x26;

            screenSizeDict = new Dictionary<Image, VideoScreenType>
                                 {
                                     {_screenSize25PBitmap, VideoScreenType.VideoSizePercent25},
                                     {_screenSize50PBitmap, VideoScreenType.VideoSizePercent50},
                                     {_screenSize75PBitmap, VideoScreenType.VideoSizePercent75},
                                     {_screenSize100PBitmap, VideoScreenType.VideoSizePercent100}
                                 };

            // Starts the size toggle in its 25% state; UxVideoScreenSizeChanged reads this image
            // to decide the next step.
            uxButtonScreenSize.Image = _screenSize25PBitmap;

            EnableGlass = false;

            uxButtonStop.Image = Resources.Stop32x32;
            buttonX4.Image = Resources.FastForward32x32;
            uxButtonPlay.Image = Resources.Play32x32;
            buttonX3.Image = Resources.FastReverse32x32;
            buttonX1.Image = Resources._326_32x32;
            uxButtonScreenSize.Image = _screenSize25PBitmap;

            // The volume drop-down button is hidden and disabled; volume is set through
            // uxSliderVolume instead.
            buttonX1.Visible = false;
            buttonX1.Enabled = false;
            // Panel1 keeps its size when the window is resized, so the splitter distances set for
            // each screen size hold the video area at that size.
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer2.FixedPanel = FixedPanel.Panel1;

            // Shows the clock at once; timer1 refreshes it every second after that.
            uxLabelItemTimeShow.Text = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");

            superTabItem2.Visible = false;

            // The welcome page offers open, help, certificate import and login by calling this
            // form's own handlers, and fills the lesson panel until a package is opened.
            _welcomeControl = new WelcomeControl(UxDropdownButtonOpenClick, btnItemHelp_Click, btnItemCertImport_Click, ButtonItemLoginClick) {Dock = DockStyle.Fill};
            uxPanelLesson.Controls.Add(_welcomeControl);

            // Rate choices: key is the float handed to the player's Rate and value is the label
            // shown; row 0 gives normal speed.
            _playRateDt = new DataTable();
            _playRateDt.Columns.Add("key", typeof (float));
            _playRateDt.Columns.Add("value", typeof (string));
            _playRateDt.Rows.Add(new object[] {1.0f, "1X"});
            _playRateDt.Rows.Add(new object[] {1.25f, "1.25X"});
            _playRateDt.Rows.Add(new object[] {1.5f, "1.5X"});
            _playRateDt.Rows.Add(new object[] {1.75f, "1.75X"});
            _playRateDt.Rows.Add(new object[] {2.0f, "2X"});

            cmbBoxPlayRate.DataSource = _playRateDt;
            cmbBoxPlayRate.DisplayMember = "value";
            cmbBoxPlayRate.ValueMember = "key";
            // Index 0 is selected before the handler is attached, so this first selection does not
            // set the player's rate.
            cmbBoxPlayRate.SelectedIndex = 0;
            cmbBoxPlayRate.SelectedIndexChanged += cmbBoxPlayRate_SelectedIndexChanged;

            // Type 0 gets one title and icon plus the five web-link items on the ribbon; any other
            // type gets a different title and icon and no web links.
            if (AppInfo.Type == 0)
            {
                ribbonControl1.Text = String.Format("星辰课堂播放器 V{0}版", AppInfo.Version);
                Text = String.Format("星辰课堂播放器 V{0}版", AppInfo.Version);
                Icon = Resources.mivinex;

                ribbonControl1.Items.AddRange(new BaseItem[] {btnItemForum, btnItemOlExam, btnItemExamNews, btnItemExamBooks, btnItemConsult});
            }
            else
            {
                ribbonControl1.Text = String.Format("星辰外语课堂播放器 V{0}版", AppInfo.Version);
                Text = String.Format("星辰外语课堂播放器 V{0}版", AppInfo.Version);
                Icon = Resources.dranerel;
            }

            InitPlayer();

            // The lesson layout stays hidden behind the welcome page until ShowLesson shows it.
            splitContainer1.Hide();
            // One HTML viewer and one PDF viewer are built here and reused for every handout;
            // AddViewer relies on key 0 being the HTML viewer and key 1 the PDF viewer.
            _viewerDict = new Dictionary<int, Control>();
            var htmlViewer = new HtmlViewer {Dock = DockStyle.Fill};
            var pdfViewer = new PdfViewer {Dock = DockStyle.Fill};
            _viewerDict.Add(0, htmlViewer);
            _viewerDict.Add(1, pdfViewer);
        }

        private void PlayForm_Load(object sender, EventArgs e)
        {
            // Starts the updater with this form, then blocks on the modal splash form until it
            // closes.
            UpdaterInstance.Instance.Start(this);
            _splashForm.ShowDialog(this);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs on every tick of timer1, which the designer sets to 1000 ms.
            uxLabelItemTimeShow.Text = DateTime.Now.ToString("yyyy年MM月dd日 HH:mm:ss");
        }

        /// <summary>
        /// 初始化播放器相关控件
        /// </summary>
        private void InitPlayer()
        {
            _uxSuperTooltipPlayProcessBar = new SuperTooltip {Enabled = false};

            // These player events drive the progress bar, the remaining-time label, section
            // tracking and the play button icon; the Stopped and EndReached handlers do nothing.
            UxVlcControl.PositionChanged += VlcControlOnPositionChanged;
            UxVlcControl.TimeChanged += UxVlcControlTimeChanged;
            UxVlcControl.StateChanged += UxVlcControlStateChanged;
            UxVlcControl.Stopped += UxVlcControlStopped;
            UxVlcControl.EndReached += UxVlcControlEndReached;

            // Initialisation is guarded because UxDropdownButtonOpenClick also initialises the
            // control when it is not yet ready.
            if (!UxVlcControl.IsInitialized)
            {
                UxVlcControl.Initialize(this);
            }

            // Section changes found in UxVlcControlTimeChanged come back through this form's own
            // event.
            OnPositionChanged += UxVlcPlayer_OnPositionChanged;
            // The bar works in whole percent: VlcControlOnPositionChanged and the click handler
            // both scale the player's 0–1 position by 100.
            uxProgressBarPlay.Maximum = 100;
            uxProgressBarPlay.Minimum = 0;

            // Custom paint draws the section markers, a click seeks and mouse movement shows the
            // section tooltip.
            uxProgressBarPlay.Paint += UxProgressBarPlayPaint;
            uxProgressBarPlay.MouseClick += UxProgressBarPlayMouseClick;
            uxProgressBarPlay.MouseMove += UxProgressBarPlayMouseMove;

            uxButtonStop.Click += UxButtonStopClick;
            buttonX4.Click += UxFastForwardClick;
            uxButtonPlay.Click += UxButtonPlayClick;
            buttonX3.Click += UxFastReverseClick;

            // Double-clicking a row seeks to that row's section through the flag stored in the
            // node's Tag.
            uxAdvTreeTimeline.NodeDoubleClick += UxAdvTreeTimelineNodeDoubleClick;
        }

        /// <summary>
        /// 课程小节列表双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UxAdvTreeTimelineNodeDoubleClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            try
            {
                // Tag holds the timeline flag set in InitListView; a failed cast or seek is logged
                // and otherwise ignored.
                SetPosition((int)e.Node.Tag);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        private void UxVlcControlEndReached(object sender, EventArgs e)
        {
        }

        private void UxVlcControlStopped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 状态改变触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UxVlcControlStateChanged(object sender, EventArgs e)
        {
            // Stopped and Paused both show the play icon and tooltip and Playing shows pause; any
            // other state leaves the button as it is.
            switch (UxVlcControl.State)
            {
                case VlcPlayerControlState.Stopped:
                    uxButtonPlay.Image = Resources.Play32x32;
                    uxButtonPlay.Tooltip = "播放";
                    break;

                case VlcPlayerControlState.Paused:
                    uxButtonPlay.Image = Resources.Play32x32;
                    uxButtonPlay.Tooltip = "播放";
                    break;

                case VlcPlayerControlState.Playing:
                    uxButtonPlay.Image = Resources.Pause32x32;
                    uxButtonPlay.Tooltip = "暂停";
                    break;
            }
        }

        #endregion 初始化及设置窗体

        #region Player Core

        /// <summary>
        /// Loads only the first lesson of the package. It throws IOException when the video file is
        /// missing and a plain Exception when MediaInfo finds neither a video nor an audio codec;
        /// both reach the caller. If the lesson has no timeline entries nothing more happens: the
        /// package is not stored and playback does not start.
        /// </summary>
        public void Open(PackageInfo packageInfo)
        {
            if (packageInfo.LessonList.Count > 0)
            {
                LessonInfo lessonInfo = packageInfo.LessonList[0];

                // 初始化音视频文件
                string filePath = lessonInfo.Video.FilePath;

                if (!File.Exists(filePath))
                {
                    throw new IOException("视频文件不存在。");

                }
                Media = new MediaInput(MediaInputType.File, filePath);

                // The MediaInfo library object is disposed as soon as the basic information has
                // been read and checked.
                using (var mediaInfoLibrary = new MediaInfoLibrary())
                {
                    VideoInformation = MediaInfoHelper.GetBasicVideoInfo(mediaInfoLibrary, filePath);

                    if ((string.IsNullOrEmpty(VideoInformation.VideoCodec)) && string.IsNullOrEmpty(VideoInformation.AudioCodec))
                    {
                        throw new Exception("不是有效的视频或音频文件。");
                    }
                }

                Video videoInfo = packageInfo.LessonList[0].Video;

                if (videoInfo.TimelineList.Count > 0)
                {
                    Handout handout = videoInfo.TimelineList[0].Handout;

                    // _packageInfo must be set before LoadTimelines, which reads the timeline list
                    // from it.
                    _packageInfo = packageInfo;
                    LoadTimelines();
                    UxVlcControl.Play(Media);
                    cmbBoxPlayRate.Enabled = true;
                    InitListView(packageInfo);
                    // The handout pane is emptied so AddViewer installs a viewer for the first
                    // handout instead of reusing the previous lesson's one.
                    splitContainer1.Panel2.Controls.Clear();
                    LoadViewer(handout);
                    // Section 0 counts as current at the start, so TimeChanged raises
                    // OnPositionChanged only once playback enters another entry.
                    _currentFlag = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds the section list from the first lesson's timeline, one row per entry in list
        /// order, so row index matches list index. The first column is the start time as the first
        /// eight characters of the TimeSpan text, e.g. 00:02:00 for two minutes; an entry at zero
        /// time that is not the first row gets a fixed placeholder label instead of a time. Each
        /// node's Tag keeps the entry's flag for double-click seeking.
        /// </summary>
        public void InitListView(PackageInfo packageInfo)
        {
            uxAdvTreeTimeline.Nodes.Clear();

            if (packageInfo.LessonList.Count > 0)
            {
                LessonInfo lessonInfo = packageInfo.LessonList[0];

                //内容介绍
                foreach (VideoTimeline einfo in lessonInfo.Video.TimelineList)
                {
                    if (uxAdvTreeTimeline.Nodes.Count > 0 && einfo.Position.Ticks == 0)
                    {
                        var noTimeNode = new DevComponents.AdvTree.Node("无节点");
                        noTimeNode.Cells.Add(new DevComponents.AdvTree.Cell(einfo.Comment));
                        noTimeNode.Tag = einfo.Flag;
                        uxAdvTreeTimeline.Nodes.Add(noTimeNode);
                    }
                    else
                    {
                        var node = new DevComponents.AdvTree.Node(einfo.Position.ToString().Substring(0, 8));
                        node.Cells.Add(new DevComponents.AdvTree.Cell(einfo.Comment));
                        node.Tag = einfo.Flag;
                        uxAdvTreeTimeline.Nodes.Add(node);
                    }
                }

                // The first row is selected whenever the list is not empty.
                if (uxAdvTreeTimeline.Nodes.Count > 0)
                {
                    uxAdvTreeTimeline.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// 位置改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UxVlcPlayer_OnPositionChanged(object sender, PositionEventArgs e)
        {
            try
            {
                // The flag is used as the row index, which holds because InitListView adds one row
                // per timeline entry in list order.
                uxAdvTreeTimeline.SelectedIndex = e.Flag;
                Handout handout = e.Handout;
                if (null == handout)
                {
                    return;
                }

                // Text after a '#' is dropped for the file check only; the full path, with its
                // part after '#', is passed on to the viewer.
                string filePath = handout.FilePath.Split('#')[0];
                // An empty path is let through here; BuildViewer then returns for it, so the pane
                // is left unchanged.
                if ((!String.IsNullOrEmpty(filePath)) && (!File.Exists(filePath)))
                {
                    return;
                }

                LoadViewer(handout);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Loads a handout away from the UI thread: waits up to 100 ms for the previous handout
        /// thread, then starts a new background thread on BuildViewer with the handout as its
        /// state. Being a background thread, it does not keep the process alive when the
        /// application exits.
        /// </summary>
        protected void LoadViewer(Handout handout)
        {
            if (_handoutThread != null)
            {
                _handoutThread.Join(100);
            }

            _handoutThread = new Thread(BuildViewer) {IsBackground = true};
            _handoutThread.Start(handout);
        }

        /// <summary>
        /// Runs on the handout thread. A null handout, or one whose file part is empty or missing,
        /// is dropped; otherwise AddViewer runs on the UI thread through Invoke, which blocks this
        /// thread until it is done, because the viewer controls may only be touched on the thread
        /// that created them.
        /// </summary>
        protected void BuildViewer(object state)
        {
            var handout = (Handout) state;
            if (null == handout)
            {
            }
            else
            {
                string filePath = handout.FilePath.Split('#')[0];
                if ((String.IsNullOrEmpty(filePath)) || (!File.Exists(filePath)))
                {
                    return;
                }

                // 这个需要放在一个控件的 thread里面
                if (InvokeRequired)
                {
                    PlayDelegate delegateHandler = delegate { AddViewer(handout); };
                    Invoke(delegateHandler);
                }
                else
                {
                    AddViewer(handout);
                }
            }
        }

        /// <summary>
        /// Shows the handout in splitContainer1.Panel2. Type 1 uses the shared HTML viewer and type
        /// 0 the shared PDF viewer; any other type adds nothing to an empty pane. When the pane
        /// holds the viewer for the other type it is cleared first so the right instance from
        /// _viewerDict is added; otherwise the viewer already there just loads the new file. A PDF
        /// load failure shows a message box with an error code.
        /// </summary>
        private void AddViewer(Handout handout)
        {
            UserControl control = null;

            // 讲义在 HTML 和 PDF 之间切换时，换成对应的浏览器
            if (splitContainer1.Panel2.Controls.Count > 0 && (splitContainer1.Panel2.Controls[0] is HtmlViewer ? handout.Type == 0 : handout.Type == 1))
            {
                splitContainer1.Panel2.Controls.Clear();
            }

            if (splitContainer1.Panel2.Controls.Count <= 0)
            {
                // 某节
                switch (handout.Type)
                {
                    case 1:
                        // HTML
                        ((HtmlViewer) _viewerDict[0]).LoadHtml(handout.FilePath);
                        control = (HtmlViewer) _viewerDict[0];
                        break;

                    case 0:
                        // PDF
                        try
                        {
                            ((PdfViewer) _viewerDict[1]).LoadFile(handout.FilePath);
                            control = (PdfViewer) _viewerDict[1];
                        }
                        catch (Exception)
                        {
                            MessageBoxEx.Show(this, "加载讲义时发生错误，错误码：0x0001。", "提示", MessageBoxButtons.OK);
                        }
                        break;

                    default:
                        break;
                }

                // Nothing is added when the type is unknown or the PDF failed to load, leaving the
                // pane empty.
                if (null == control) return;
                control.Dock = DockStyle.Fill;
                splitContainer1.Panel2.Controls.Add(control);
            }
            else
            {
                if (splitContainer1.Panel2.Controls[0] is HtmlViewer)
                {
                    var viewer = (HtmlViewer) splitContainer1.Panel2.Controls[0];
                    viewer.LoadHtml(handout.FilePath);
                }
                else if (handout.Type == 0)
                {
                    try
                    {
                        ((PdfViewer) splitContainer1.Panel2.Controls[0]).LoadFile(handout.FilePath);
                    }
                    catch (Exception)
                    {
                        MessageBoxEx.Show(this, "加载讲义时发生错误，错误码：0x0001。", "提示", MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
            try
            {
                // Only a playing or paused player is stopped; the rate box stays disabled until
                // Play or Open starts playback again, and a failure is reported in a message box
                // instead of being thrown.
                if (UxVlcControl.State != VlcPlayerControlState.Stopped)
                {
                    UxVlcControl.Stop();
                    uxButtonPlay.Image = Resources.Play32x32;
                    uxButtonPlay.Tooltip = "播放";
                    cmbBoxPlayRate.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(String.Format("无法停止播放器，错误 :\r\n {0}", ex));
            }
        }

        /// <summary>
        /// 继续播放
        /// </summary>
        public void Play()
        {
            // Stopped restarts Media from the beginning and re-enables the rate box; Paused and
            // Playing both call PauseOrResume, so the same button toggles pause.
            // UxVlcControlStateChanged sets the icon again from each state the player reports.
            switch (UxVlcControl.State)
            {
                case VlcPlayerControlState.Stopped:
                    UxVlcControl.Play(Media);
                    cmbBoxPlayRate.Enabled = true;
                    break;

                case VlcPlayerControlState.Paused:
                    UxVlcControl.PauseOrResume();
                    break;

                case VlcPlayerControlState.Playing:
                    UxVlcControl.PauseOrResume();
                    break;

                default:
                    break;
            }

            uxButtonPlay.Image = Resources.Pause32x32;
            uxButtonPlay.Tooltip = "暂停";
        }

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="flag"></param>
        public void SetPosition(int flag)
        {
            // Unknown flags are ignored. The player is moved by fraction, e.g. Start 0.2 on a
            // 600-second video lands at 120 s; entries stored with Start 0 go back to the
            // beginning.
            if (!_timelineDict.ContainsKey(flag)) return;
            LessonPosition position = _timelineDict[flag];
            UxVlcControl.Position = position.Start;
        }

        #endregion Player Core

        #region 播放进度条

        /// <summary>
        /// 加载时间轴
        /// </summary>
        private void LoadTimelines()
        {
            // Converts the first lesson's timeline into _timelineDict, keyed by flag. Each entry
            // runs from its own position to the next entry's, both as fractions of the total and
            // as TimeSpans; the last entry, or one followed by a zero position, runs to the end.
            // Example for a 600 s video with entries at 0, 120 and 300 s: 0–0.2, 0.2–0.5 and
            // 0.5–1.
            _totalTimeSpan = TimeSpan.FromMilliseconds(VideoInformation.DurationMilliseconds);

            // The dictionary is created once and cleared on each load, so a reopened lesson
            // replaces the old sections.
            if (_timelineDict == null)
            {
                _timelineDict = new Dictionary<int, LessonPosition>();
            }

            _timelineDict.Clear();

            double duration = _totalTimeSpan.TotalSeconds;

            var timelineList = _packageInfo.LessonList[0].Video.TimelineList;

            // index tracks the list position so the following entry can be read; it advances for
            // skipped entries too.
            int index = 0;
            foreach (VideoTimeline videoTimeline in timelineList)
            {
                double start = videoTimeline.Position.TotalSeconds/duration;
                TimeSpan startTimeSpan = videoTimeline.Position;

                // An entry at or past the end of the video, e.g. 650 s on a 600 s video (start
                // 1.08), gets no dictionary entry, so it has no bar marker, tooltip or seek
                // target.
                if (start >= 1)
                {
                    index++;
                    continue;
                }

                double end = 1;
                TimeSpan endTimeSpan = _totalTimeSpan;

                if ((index + 1 <= (timelineList.Count - 1)))
                {
                    // A following entry at zero time is treated as having no start, so the current
                    // entry runs to the end of the video.
                    if (Math.Abs(timelineList[index + 1].Position.TotalSeconds) > float.Epsilon)
                    {
                        end = timelineList[index + 1].Position.TotalSeconds/duration;
                        endTimeSpan = timelineList[index + 1].Position;
                    }
                    else
                    {
                        end = 1;
                        endTimeSpan = _totalTimeSpan;
                    }
                }

                // An entry with a positive flag at zero time keeps fractions 0 and 0, so its
                // marker sits at the left edge and its tooltip range is the single pixel 0, while
                // its TimeSpans still run from zero to the next entry.
                if ((videoTimeline.Flag > 0) && (videoTimeline.Position.Ticks == 0))
                {
                    _timelineDict.Add(videoTimeline.Flag, new LessonPosition(0, 0, startTimeSpan, endTimeSpan));
                }
                else
                {
                    // Add throws ArgumentException on a duplicate flag, and that exception
                    // propagates out of Open.
                    _timelineDict.Add(videoTimeline.Flag, new LessonPosition(start, end, startTimeSpan, endTimeSpan));
                }

                index++;
            }
            // Repaints the bar so the new section markers appear.
            uxProgressBarPlay.Refresh();
        }

        /// <summary>
        /// Example: Position 0.437 gives 43; a value above the bar's Maximum of 100 is clamped to
        /// 100.
        /// </summary>
        private void VlcControlOnPositionChanged(object o, EventArgs e)
        {
            var value = (int)(UxVlcControl.Position * 100);

            if (value != uxProgressBarPlay.Value)
            {
                uxProgressBarPlay.Value = (value > uxProgressBarPlay.Maximum) ? uxProgressBarPlay.Maximum : value;
            }

            // Shows the remaining time, total minus the last time reported by TimeChanged, as
            // hh:mm:ss; e.g. 00:45:00 minus 00:12:30.5 gives 00:32:29.
            uxLabelProcessPlay.Text = _totalTimeSpan.Subtract(_currentTimeSpan).ToString().Substring(0, 8);
        }

        /// <summary>
        /// Finds the first dictionary entry, in enumeration order, whose StartTimeSpan to
        /// EndTimeSpan range contains the current time; both ends are inclusive, so at a shared
        /// boundary such as 120 s the entry met first wins.
        /// </summary>
        private void UxVlcControlTimeChanged(object o, EventArgs eventArgs)
        {
            _currentTimeSpan = UxVlcControl.Time;

            // 触发自动滚动新事件
            foreach (var timelinePosition in _timelineDict)
            {
                if (UxVlcControl.Time.TotalSeconds < timelinePosition.Value.StartTimeSpan.TotalSeconds || 
                    UxVlcControl.Time.TotalSeconds > timelinePosition.Value.EndTimeSpan.TotalSeconds)
                {
                    continue;
                }

                // The event is raised only when the entry changes, so the handout is not reloaded
                // on every time tick; the flag doubles as the index into TimelineList for fetching
                // the handout.
                if (_currentFlag != timelinePosition.Key)
                {
                    var handout = _packageInfo.LessonList[0].Video.TimelineList[timelinePosition.Key].Handout;
                    OnOnPositionChanged(new PositionEventArgs
                    {
                        Flag = timelinePosition.Key,
                        Handout = handout
                    });
                }

                // The previous and next section buttons read this value to find their targets.
                _currentFlag = timelinePosition.Key;
                break;
            }
        }

        /// <summary>
        /// Converts the click to a whole percent and seeks there; e.g. X 239 on a 478-pixel bar
        /// gives 50 and position 0.5. A click that matches the current position is ignored.
        /// </summary>
        private void UxProgressBarPlayMouseClick(object sender, MouseEventArgs e)
        {
            var val = (int) ((e.Location.X*100.0)/uxProgressBarPlay.Width);
            var pos = val/100.0;

            if ((Math.Abs(pos - UxVlcControl.Position) > float.Epsilon))
            {
                UxVlcControl.Position = pos;
                uxProgressBarPlay.Value = val;
            }
        }

        /// <summary>
        /// Shows a tooltip for the section whose pixel range contains the pointer; with no timeline
        /// it is disabled. Example: on a 478-pixel bar an entry spanning 0.2–0.5 covers pixels 95
        /// to 239, and on a 600 s video its length is 600 × 0.3 = 180 s, shown as 00:03:00.
        /// Sections are numbered from 1 as flag + 1, and where two ranges meet the later one
        /// overwrites the tooltip.
        /// </summary>
        private void UxProgressBarPlayMouseMove(object sender, MouseEventArgs e)
        {
            _uxSuperTooltipPlayProcessBar.Enabled = true;

            if ((_timelineDict == null) || (_timelineDict.Count <= 0))
            {
                _uxSuperTooltipPlayProcessBar.Enabled = false;
            }
            else
            {
                int actualValue = e.Location.X;
                foreach (var timelinePosition in _timelineDict)
                {
                    var start = (int) (uxProgressBarPlay.Width*timelinePosition.Value.Start);
                    var end = (int) (uxProgressBarPlay.Width*timelinePosition.Value.End);

                    if (actualValue <= end && actualValue >= start)
                    {
                        var ticks = _totalTimeSpan.Ticks*(timelinePosition.Value.End - timelinePosition.Value.Start);
                        var timeline = _packageInfo.LessonList[0].Video.TimelineList[timelinePosition.Key];
                        _uxSuperTooltipPlayProcessBar.SetSuperTooltip(uxProgressBarPlay,
                                                                      new SuperTooltipInfo("第" + (timelinePosition.Key + 1).ToString(System.Globalization.CultureInfo.InvariantCulture) + "段落",
                                                                                           "时长：" + new TimeSpan((long) ticks).ToString().Substring(0, 8),
                                                                                           "内容：" + timeline.Comment, null,
                                                                                           null, eTooltipColor.Green));
                    }
                }
            }
        }

        /// <summary>
        /// 绘制进度条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        private void UxProgressBarPlayPaint(object sender, PaintEventArgs evt)
        {
            // Nothing extra is drawn until a lesson's timeline exists.
            if ((_timelineDict == null) || (_timelineDict.Count <= 0))
            {
                return;
            }

            foreach (KeyValuePair<int, LessonPosition> timelinePosition in _timelineDict)
            {
                // Each section gets a 2-pixel marker at its start fraction, rounded to the nearest
                // pixel: 478 × 0.2 = 95.6 draws at x 96.
                double x = uxProgressBarPlay.Width*timelinePosition.Value.Start;
                double tempx = Math.Round(x, 0);
                var r = new Rectangle((int) tempx, 0, 2, uxProgressBarPlay.Height - 2);
                evt.Graphics.DrawImage(Resources.Timeline, r);
            }
        }

        #endregion 播放进度条

        #region 自定义播放按钮

        private void UxButtonPlayClick(object sender, EventArgs e)
        {
            Play();
        }

        private void UxButtonStopClick(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Seeks to the start of the section after _currentFlag, rounded to two decimals, e.g.
        /// Start 0.2345 becomes 0.23. The key _currentFlag + 1 is read directly, so flags are
        /// expected to run contiguously from 0; at the last section a message box is shown instead.
        /// </summary>
        private void UxFastForwardClick(object sender, EventArgs e)
        {
            if (_timelineDict == null)
            {
                return;
            }

            if ((_timelineDict.Count - 1) > _currentFlag)
            {
                UxVlcControl.Position = (float) Math.Round(_timelineDict[_currentFlag + 1].Start, 2);
            }
            else
            {
                MessageBoxEx.Show(this, "已经是最后一节", "提示");
            }
        }

        /// <summary>
        /// Seeks to the start of the section before _currentFlag, rounded to two decimals; at
        /// section 0 a message box is shown instead.
        /// </summary>
        private void UxFastReverseClick(object sender, EventArgs e)
        {
            if (_timelineDict == null)
            {
                return;
            }

            if (_currentFlag >= 1)
            {
                UxVlcControl.Position = (float) Math.Round(_timelineDict[_currentFlag - 1].Start, 2);
            }
            else
            {
                MessageBoxEx.Show(this, "已经是最前面一节", "提示");
            }
        }

        #endregion 自定义播放按钮

        #region 窗体事件处理

        /// <summary>
        /// Sealing it means the constructor's assignment of Text cannot reach an override in a
        /// derived class; it only forwards to the base property.
        /// </summary>
        public sealed override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        /// <summary>
        /// 读取并打开课程包
        /// </summary>
        /// <param name="state"></param>
        public void OpenLesson(object state)
        {
            // Runs on _lessonThread with the package path as state. The package is read and
            // validated, the loading form is closed on the UI thread after a one-second pause,
            // then either the lesson is shown or an error message is displayed and the lesson view
            // closed. Any exception, including one thrown by Open inside ShowLesson's Invoke and
            // rethrown here by Invoke, ends in LessonError.
            try
            {
                IPackageInfoReader p = PackageReaderFactory.GetInstance();
                PackageInfo info;

                PackageStatus packageStatus = p.ReadAccessValidation((string) state, out info);
                String msg = p.ErrorInfo;

                Thread.Sleep(1000);
                PlayDelegate closeLoadingDele = delegate { _loadingForm.Close(); };
                Invoke(closeLoadingDele);

                // Success needs both a returned package and a Success status.
                if (info != null && packageStatus == PackageStatus.Success)
                {
                    ShowLesson(info);
                    return;
                }

                // Each listed failure status shows the reader's own ErrorInfo; any other status
                // shows a generic message with the numeric status code.
                switch (packageStatus)
                {
                    case PackageStatus.MediaAccessiveError:
                        msg = p.ErrorInfo;
                        break;

                    case PackageStatus.FormatIllegal:
                        msg = p.ErrorInfo;
                        break;

                    case PackageStatus.Timeout:
                        msg = p.ErrorInfo;
                        break;

                    case PackageStatus.InvalidUserInfo:
                        msg = p.ErrorInfo;
                        break;

                    case PackageStatus.Unauthorized:
                        msg = p.ErrorInfo;
                        break;

                    case PackageStatus.InvalidCertContent:
                        msg = p.ErrorInfo;
                        break;

                    case PackageStatus.MatchFailed:
                        msg = p.ErrorInfo;
                        break;

                    case PackageStatus.SqlError:
                        msg = p.ErrorInfo;
                        break;

                    default:
                        msg = "无法读取包，错误码：" + (int) packageStatus;
                        break;
                }
                // The message box and the close run on the UI thread; the close handler stops
                // playback and returns to the welcome page.
                PlayDelegate handler = delegate
                {
                    MessageBoxEx.Show(this, msg, "提示", MessageBoxButtons.OK);
                    UxButtonItemCloseClick(this, null);
                };
                Invoke(handler);
            }
            catch (Exception)
            {
                PlayDelegate lesErrorDele = LessonError;
                Invoke(lesErrorDele);
            }
        }

        /// <summary>
        /// Still on the worker thread: checks the first lesson's video file, then on the UI thread
        /// sets the splitters to the configured 25% size for video types 0, 1 and 2, keeping the
        /// current layout for other types, shows the lesson layout and calls Open. A missing file
        /// goes to LessonError instead.
        /// </summary>
        private void ShowLesson(PackageInfo packageInfo)
        {
            LessonInfo lessonInfo = packageInfo.LessonList[0];
            string filePath = lessonInfo.Video.FilePath;
            int vType = lessonInfo.Video.Type;

            if (File.Exists(filePath))
            {
                PlayDelegate playShowDele = delegate
                {
                    switch (vType)
                    {
                        case 0:
                            splitContainer1.SplitterDistance = AppInfo.VideoScreenWidthFor25Percent;
                            splitContainer2.SplitterDistance = AppInfo.VideoScreenHeightFor25Percent;
                            break;

                        case 1:
                            splitContainer1.SplitterDistance = AppInfo.VideoScreenWidthFor25Percent;
                            splitContainer2.SplitterDistance = AppInfo.VideoScreenHeightFor25Percent;
                            break;

                        case 2:
                            splitContainer1.SplitterDistance = AppInfo.VideoScreenWidthFor25Percent;
                            splitContainer2.SplitterDistance = AppInfo.VideoScreenHeightFor25Percent;
                            break;
                    }
                    splitContainer1.Show();
                    Open(packageInfo);
                };
                Invoke(playShowDele);
            }
            else
            {
                Invoke((PlayDelegate)LessonError);
            }
        }

        /// <summary>
        /// Parameterless delegate used to hand anonymous methods and LessonError to Invoke.
        /// </summary>
        private delegate void PlayDelegate();

        /// <summary>
        /// Closes the loading form, reports an invalid package and returns the window to the
        /// welcome state; OpenLesson and ShowLesson call it through Invoke so it runs on the UI
        /// thread.
        /// </summary>
        private void LessonError()
        {
            _loadingForm.Close();
            MessageBoxEx.Show(this, "无效的离线课程包", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            UxButtonItemCloseClick(this, null);
        }

        /// <summary>
        /// 考试信息 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemExamNews_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the link with the system's default handler; any failure shows
                // IeErrorString.
                Process.Start("http://www.school.example/web_news");
            }
            catch
            {
                MessageBox.Show(this, IeErrorString, "提示", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 在线模考 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemOlExam_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.school.example/exam");
            }
            catch
            {
                MessageBox.Show(this, IeErrorString, "提示", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 学习论坛 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemForum_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://bbs.school.example");
            }
            catch
            {
                MessageBox.Show(this, (IeErrorString), "提示", MessageBoxButtons.OK);
            }
        }

        private void btnItemExamBooks_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://www.school.example/web_book");
            }
            catch
            {
                MessageBox.Show(this, IeErrorString, "提示", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 学习咨询 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemConsult_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://ask.school.example");
            }
            catch
            {
                MessageBox.Show(this, IeErrorString, "提示", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// 使用帮助 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help form is disposed once its modal dialog closes; any error is shown as a
                // message.
                using (var helpForm = new HelpForm())
                {
                    helpForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message);
            }
        }

        /// <summary>
        /// 登录系统 按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonItemLoginClick(object sender, EventArgs e)
        {
            try
            {
                // Modal login dialog; exceptions are shown rather than thrown.
                var loginForm = new LoginForm();
                loginForm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message);
            }
        }

        /// <summary>
        /// 导入证书按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemCertImport_Click(object sender, EventArgs e)
        {
            // Modal certificate import dialog shown over this form.
            var certForm = new CertForm();
            certForm.ShowDialog(this);
        }

        /// <summary>
        /// 关于系统按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnItemCopyright_Click(object sender, EventArgs e)
        {
            var copyrightForm = new CopyrightForm();
            copyrightForm.ShowDialog(this);
        }

        /// <summary>
        /// 打开按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UxDropdownButtonOpenClick(object sender, EventArgs e)
        {
            // Lets the user pick a package file and opens it: the welcome page is hidden, the
            // window maximised, the worker thread started on OpenLesson and the loading form shown
            // modally. ShowDialog blocks here until the worker closes the loading form, after
            // which it is disposed.
            using (var ofdVideo = new OpenFileDialog())
            {
                // Only the three package extensions are offered in the file dialog.
                ofdVideo.Filter = "离线课程文件(*.edu;*.eduf;*.edu4;)|*.edu;*.eduf;*.edu4;";

                if (ofdVideo.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        if (!UxVlcControl.IsInitialized)
                        {
                            UxVlcControl.Initialize(this);
                        }
                        _welcomeControl.Hide();

                        String packageFile = ofdVideo.FileName;

                        WindowState = FormWindowState.Maximized;

                        // A previous worker gets at most 100 ms to finish; the new thread replaces
                        // it in _lessonThread either way.
                        if (_lessonThread != null)
                        {
                            _lessonThread.Join(100);
                        }
                        // The loading form must exist before the worker starts, because OpenLesson
                        // closes it through Invoke.
                        _loadingForm = new LoadingForm();
                        _lessonThread = new Thread(OpenLesson) {Name = "ActiveXThread", IsBackground = true};
                        _lessonThread.Start(packageFile);
                        _loadingForm.ShowDialog(this);
                        _loadingForm.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // An error raised on this thread closes the loading form and shows the
                        // exception's message.
                        _loadingForm.Close();
                        MessageBoxEx.Show(this, ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void UxDropdownButtonExitClick(object sender, EventArgs e)
        {
            Exit();
        }

        private void PlayFormFormClosed(object sender, FormClosedEventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Shared by the exit menu item and FormClosed: waits up to 100 ms for the worker, stops
        /// the player, removes temporary files through DisposeFile and ends the application.
        /// </summary>
        private void Exit()
        {
            if (_lessonThread != null)
            {
                _lessonThread.Join(100);
            }
            UxVlcControl.Stop();

            DisposeFile.DeleteTempFile();
            Application.Exit();
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UxButtonItemCloseClick(object sender, EventArgs e)
        {
            // Returns to the welcome state without exiting: playback stops, the lesson layout is
            // hidden and the window restored to normal size. The package and timeline stay in
            // memory until the next Open replaces them.
            Stop();
            _welcomeControl.Show();
            splitContainer1.Hide();
            WindowState = FormWindowState.Normal;

            if (_lessonThread != null)
            {
                _lessonThread.Join(100);
            }
        }

        /// <summary>
        /// 播放速度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBoxPlayRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is the float key column of _playRateDt, e.g. 1.5 for the 1.5X row,
            // passed straight to the player.
            var rate = (float) cmbBoxPlayRate.SelectedValue;
            UxVlcControl.Rate = rate;
        }

        private void uxSliderVolume_ValueChanged(object sender, EventArgs e)
        {
            // Slider values from 0 to 200 are passed on as the player volume and others are
            // ignored; the designer sets the slider's maximum to 200 and its start value to 100.
            if(uxSliderVolume.Value>=0 && uxSliderVolume.Value<=200) UxVlcControl.Volume = uxSliderVolume.Value;
        }

        /// <summary>
        /// 调整播放区域尺寸按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UxButtonScreenClick(object sender, EventArgs e)
        {
            ZoomScreen();
        }

        /// <summary>
        /// 全屏/小屏按钮事件
        /// </summary>
        public void ZoomScreen()
        {
            UxVideoScreenSizeChanged();
        }

        /// <summary>
        /// 视频播放区域尺寸变化处理事件
        /// </summary>
        private void UxVideoScreenSizeChanged()
        {
            // Steps the video area through its sizes, using the image on uxButtonScreenSize as the
            // current state. From 25% it widens the splitters to the 50% size, with 800 × 564 when
            // AppInfo holds -1. From 50% it moves the video control into a borderless maximised
            // FullScreenForm, then returns it to panel2 at the 25% layout, with 475 × 335 as
            // fallback. Any other image does nothing.
            VideoScreenType currentScreenType;

            if (screenSizeDict.TryGetValue(uxButtonScreenSize.Image, out currentScreenType))
            {
                switch (currentScreenType)
                {
                    case VideoScreenType.VideoSizePercent25:
                        uxButtonScreenSize.Image = _screenSize50PBitmap;
                        uxButtonScreenSize.Tooltip = "全屏";
                        splitContainer1.SplitterDistance = AppInfo.VideoScreenWidthFor50Percent != -1 ? AppInfo.VideoScreenWidthFor50Percent : 800;
                        splitContainer2.SplitterDistance = AppInfo.VideoScreenHeightFor50Percent != -1 ? AppInfo.VideoScreenHeightFor50Percent : 564;
                        break;

                    case VideoScreenType.VideoSizePercent50:
                        // The move happens only while panel2 still holds the video control.
                        if (panel2.Controls.Contains(UxVlcControl))
                        {
                            panel2.Controls.Remove(UxVlcControl);
                            uxButtonScreenSize.Image = _screenSize100PBitmap;

                            if (null == _fullScreenForm)
                            {
                                _fullScreenForm = new FullScreenForm();
                            }

                            _fullScreenForm.FormBorderStyle = FormBorderStyle.None;
                            _fullScreenForm.WindowState = FormWindowState.Maximized;

                            UxVlcControl.Parent = _fullScreenForm;
                            _fullScreenForm.videoPanel_ScreenForm.Controls.Add(UxVlcControl);
                            // ShowDialog blocks until full screen is left, so the lines after it
                            // run only then and restore the normal layout.
                            _fullScreenForm.ShowDialog();
                            panel2.Controls.Add(UxVlcControl);
                            UxVlcControl.Parent = panel2;
                            uxButtonScreenSize.Image = _screenSize25PBitmap;
                            uxButtonScreenSize.Tooltip = "由25%调至50%";
                            splitContainer1.SplitterDistance = AppInfo.VideoScreenWidthFor25Percent != -1 ? AppInfo.VideoScreenWidthFor25Percent : 475;
                            splitContainer2.SplitterDistance = AppInfo.VideoScreenHeightFor25Percent != -1 ? AppInfo.VideoScreenHeightFor25Percent : 335;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 窗体关闭释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Besides the designer components, the player control is uninitialised here if it was
            // initialised, before the base form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (UxVlcControl.IsInitialized)
            {
                UxVlcControl.Uninitialize();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器中的代码

        /// <summary>
        /// Designer-built layout: a ribbon with File, Register and Help menus, a status bar with
        /// the clock, and the lesson panel split into video, playback controls, section list and
        /// handout pane. The five web-link items are created here but added to the ribbon only by
        /// InitForm for app type 0.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayForm));
            this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
            this.ribbonControl1 = new DevComponents.DotNetBar.RibbonControl();
            this.menuFile = new DevComponents.DotNetBar.ButtonItem();
            this.uxDropdownButtonOpen = new DevComponents.DotNetBar.ButtonItem();
            this.uxButtonItemClose = new DevComponents.DotNetBar.ButtonItem();
            this.uxDropdownButtonExit = new DevComponents.DotNetBar.ButtonItem();
            this.menuRegister = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemCertImport = new DevComponents.DotNetBar.ButtonItem();
            this.menuHelp = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemCopyright = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemForum = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemOlExam = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemExamNews = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemExamBooks = new DevComponents.DotNetBar.ButtonItem();
            this.btnItemConsult = new DevComponents.DotNetBar.ButtonItem();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.uxLabelItemTimeShow = new DevComponents.DotNetBar.LabelItem();
            this.uxPanelLesson = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.panel2 = new System.Windows.Forms.Panel();
            this.UxVlcControl = new Mivinex.OfflineLesson.MediaPlayer.Winforms.VlcPlayerControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.uxButtonScreenSize = new DevComponents.DotNetBar.ButtonX();
            this.cmbBoxPlayRate = new System.Windows.Forms.ComboBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.uxButtonStop = new DevComponents.DotNetBar.ButtonX();
            this.panel7 = new System.Windows.Forms.Panel();
            this.buttonX4 = new DevComponents.DotNetBar.ButtonX();
            this.panel6 = new System.Windows.Forms.Panel();
            this.uxButtonPlay = new DevComponents.DotNetBar.ButtonX();
            this.panel5 = new System.Windows.Forms.Panel();
            this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.uxProgressBarVolume = new DevComponents.DotNetBar.ProgressBarItem();
            this.uxLabelProcessPlay = new DevComponents.DotNetBar.LabelX();
            this.uxSliderVolume = new DevComponents.DotNetBar.Controls.Slider();
            this.panel3 = new System.Windows.Forms.Panel();
            this.uxProgressBarPlay = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.UxListViewer = new DevComponents.DotNetBar.SuperTabControl();
            this.superTabControlPanel1 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.uxAdvTreeTimeline = new DevComponents.AdvTree.AdvTree();
            this.columnHeader1 = new DevComponents.AdvTree.ColumnHeader();
            this.columnHeader2 = new DevComponents.AdvTree.ColumnHeader();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.uxTabPosition = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabControlPanel2 = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.superTabItem2 = new DevComponents.DotNetBar.SuperTabItem();
            this.itemContainer13 = new DevComponents.DotNetBar.ItemContainer();
            this.labelPosition = new DevComponents.DotNetBar.LabelItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.uxPanelLesson.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UxListViewer)).BeginInit();
            this.UxListViewer.SuspendLayout();
            this.superTabControlPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvTreeTimeline)).BeginInit();
            this.SuspendLayout();
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Windows7Blue;
            this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(142)))), ((int)(((byte)(0))))));
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ribbonControl1.CaptionVisible = true;
            this.ribbonControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuFile,
            this.menuRegister,
            this.menuHelp});
            this.ribbonControl1.KeyTipsFont = new System.Drawing.Font("Tahoma", 7F);
            this.ribbonControl1.Location = new System.Drawing.Point(5, 1);
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.ribbonControl1.Size = new System.Drawing.Size(830, 54);
            this.ribbonControl1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonControl1.SystemText.MaximizeRibbonText = "&Maximize the Ribbon";
            this.ribbonControl1.SystemText.MinimizeRibbonText = "Mi&nimize the Ribbon";
            this.ribbonControl1.SystemText.QatAddItemText = "&Add to Quick Access Toolbar";
            this.ribbonControl1.SystemText.QatCustomizeMenuLabel = "<b>Customize Quick Access Toolbar</b>";
            this.ribbonControl1.SystemText.QatCustomizeText = "&Customize Quick Access Toolbar...";
            this.ribbonControl1.SystemText.QatDialogAddButton = "&Add >>";
            this.ribbonControl1.SystemText.QatDialogCancelButton = "Cancel";
            this.ribbonControl1.SystemText.QatDialogCaption = "Customize Quick Access Toolbar";
            this.ribbonControl1.SystemText.QatDialogCategoriesLabel = "&Choose commands from:";
            this.ribbonControl1.SystemText.QatDialogOkButton = "OK";
            this.ribbonControl1.SystemText.QatDialogPlacementCheckbox = "&Place Quick Access Toolbar below the Ribbon";
            this.ribbonControl1.SystemText.QatDialogRemoveButton = "&Remove";
            this.ribbonControl1.SystemText.QatPlaceAboveRibbonText = "&Place Quick Access Toolbar above the Ribbon";
            this.ribbonControl1.SystemText.QatPlaceBelowRibbonText = "&Place Quick Access Toolbar below the Ribbon";
            this.ribbonControl1.SystemText.QatRemoveItemText = "&Remove from Quick Access Toolbar";
            this.ribbonControl1.TabGroupHeight = 14;
            this.ribbonControl1.TabIndex = 0;
            this.ribbonControl1.Text = "星辰课堂离线课件播放器";
            // 
            // menuFile
            // 
            this.menuFile.AutoExpandOnClick = true;
            this.menuFile.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuFile.Name = "menuFile";
            this.menuFile.SplitButton = true;
            this.menuFile.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.uxDropdownButtonOpen,
            this.uxButtonItemClose,
            this.uxDropdownButtonExit});
            this.menuFile.Text = "文件";
            // 
            // uxDropdownButtonOpen
            // 
            this.uxDropdownButtonOpen.Image = global::Mivinex.OfflineLesson.OPlayer.Properties.Resources._313_16x16;
            this.uxDropdownButtonOpen.Name = "uxDropdownButtonOpen";
            this.uxDropdownButtonOpen.Text = "打开";
            this.uxDropdownButtonOpen.Click += new System.EventHandler(this.UxDropdownButtonOpenClick);
            // 
            // uxButtonItemClose
            // 
            this.uxButtonItemClose.Image = global::Mivinex.OfflineLesson.OPlayer.Properties.Resources._325_16x16;
            this.uxButtonItemClose.Name = "uxButtonItemClose";
            this.uxButtonItemClose.Text = "关闭";
            this.uxButtonItemClose.Click += new System.EventHandler(this.UxButtonItemCloseClick);
            // 
            // uxDropdownButtonExit
            // 
            this.uxDropdownButtonExit.Image = global::Mivinex.OfflineLesson.OPlayer.Properties.Resources._317_16x16;
            this.uxDropdownButtonExit.Name = "uxDropdownButtonExit";
            this.uxDropdownButtonExit.Text = "退出";
            this.uxDropdownButtonExit.Click += new System.EventHandler(this.UxDropdownButtonExitClick);
            // 
            // menuRegister
            // 
            this.menuRegister.AutoExpandOnClick = true;
            this.menuRegister.Name = "menuRegister";
            this.menuRegister.SplitButton = true;
            this.menuRegister.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnItemCertImport});
            this.menuRegister.Text = "注册";
            // 
            // btnItemCertImport
            // 
            this.btnItemCertImport.Image = global::Mivinex.OfflineLesson.OPlayer.Properties.Resources._305_16x16;
            this.btnItemCertImport.Name = "btnItemCertImport";
            this.btnItemCertImport.Text = "导入证书";
            this.btnItemCertImport.Click += new System.EventHandler(this.btnItemCertImport_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.AutoExpandOnClick = true;
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnItemHelp,
            this.btnItemCopyright});
            this.menuHelp.Text = "帮助";
            // 
            // btnItemHelp
            // 
            this.btnItemHelp.Image = global::Mivinex.OfflineLesson.OPlayer.Properties.Resources._310_16x16_;
            this.btnItemHelp.Name = "btnItemHelp";
            this.btnItemHelp.Text = "使用帮助";
            this.btnItemHelp.Click += new System.EventHandler(this.btnItemHelp_Click);
            // 
            // btnItemCopyright
            // 
            this.btnItemCopyright.Image = global::Mivinex.OfflineLesson.OPlayer.Properties.Resources._315_16x16;
            this.btnItemCopyright.Name = "btnItemCopyright";
            this.btnItemCopyright.Text = "关于我们";
            this.btnItemCopyright.Click += new System.EventHandler(this.btnItemCopyright_Click);
            // 
            // btnItemForum
            // 
            this.btnItemForum.FontUnderline = true;
            this.btnItemForum.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnItemForum.Name = "btnItemForum";
            this.btnItemForum.Text = "学习论坛";
            this.btnItemForum.Click += new System.EventHandler(this.btnItemForum_Click);
            // 
            // btnItemOlExam
            // 
            this.btnItemOlExam.FontUnderline = true;
            this.btnItemOlExam.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnItemOlExam.Name = "btnItemOlExam";
            this.btnItemOlExam.Text = "在线模考";
            this.btnItemOlExam.Click += new System.EventHandler(this.btnItemOlExam_Click);
            // 
            // btnItemExamNews
            // 
            this.btnItemExamNews.FontUnderline = true;
            this.btnItemExamNews.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnItemExamNews.Name = "btnItemExamNews";
            this.btnItemExamNews.Text = "考试信息";
            this.btnItemExamNews.Click += new System.EventHandler(this.btnItemExamNews_Click);
            // 
            // btnItemExamBooks
            // 
            this.btnItemExamBooks.FontUnderline = true;
            this.btnItemExamBooks.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnItemExamBooks.Name = "btnItemExamBooks";
            this.btnItemExamBooks.Text = "考试用书";
            this.btnItemExamBooks.Click += new System.EventHandler(this.btnItemExamBooks_Click);
            // 
            // btnItemConsult
            // 
            this.btnItemConsult.FontUnderline = true;
            this.btnItemConsult.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnItemConsult.Name = "btnItemConsult";
            this.btnItemConsult.Text = "学习咨询";
            this.btnItemConsult.Click += new System.EventHandler(this.btnItemConsult_Click);
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.bar1.AntiAlias = true;
            this.bar1.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.bar1.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.uxLabelItemTimeShow});
            this.bar1.ItemSpacing = 2;
            this.bar1.Location = new System.Drawing.Point(5, 547);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(830, 21);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 8;
            this.bar1.TabStop = false;
            this.bar1.Text = "barStatus";
            // 
            // uxLabelItemTimeShow
            // 
            this.uxLabelItemTimeShow.Name = "uxLabelItemTimeShow";
            this.uxLabelItemTimeShow.Text = "uxLabelItemTimeShow";
            // 
            // uxPanelLesson
            // 
            this.uxPanelLesson.Controls.Add(this.splitContainer1);
            this.uxPanelLesson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxPanelLesson.Location = new System.Drawing.Point(5, 55);
            this.uxPanelLesson.Name = "uxPanelLesson";
            this.uxPanelLesson.Size = new System.Drawing.Size(830, 492);
            this.uxPanelLesson.TabIndex = 9;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(830, 492);
            this.splitContainer1.SplitterDistance = 478;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panelEx1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.UxListViewer);
            this.splitContainer2.Size = new System.Drawing.Size(478, 492);
            this.splitContainer2.SplitterDistance = 292;
            this.splitContainer2.TabIndex = 0;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.panel2);
            this.panelEx1.Controls.Add(this.panel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(478, 292);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 1;
            this.panelEx1.Text = "panelEx1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.UxVlcControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(478, 245);
            this.panel2.TabIndex = 1;
            // 
            // UxVlcControl
            // 
            this.UxVlcControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UxVlcControl.Location = new System.Drawing.Point(0, 0);
            this.UxVlcControl.Name = "UxVlcControl";
            this.UxVlcControl.Position = 0D;
            this.UxVlcControl.Rate = 0F;
            this.UxVlcControl.Size = new System.Drawing.Size(478, 245);
            this.UxVlcControl.TabIndex = 0;
            this.UxVlcControl.Time = System.TimeSpan.Parse("00:00:00");
            this.UxVlcControl.Volume = 50;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 245);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(478, 47);
            this.panel1.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.uxButtonScreenSize);
            this.panel4.Controls.Add(this.cmbBoxPlayRate);
            this.panel4.Controls.Add(this.panel8);
            this.panel4.Controls.Add(this.panel7);
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.buttonX1);
            this.panel4.Controls.Add(this.uxLabelProcessPlay);
            this.panel4.Controls.Add(this.uxSliderVolume);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 10);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(478, 37);
            this.panel4.TabIndex = 1;
            // 
            // uxButtonScreenSize
            // 
            this.uxButtonScreenSize.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonScreenSize.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonScreenSize.Dock = System.Windows.Forms.DockStyle.Right;
            this.uxButtonScreenSize.FocusCuesEnabled = false;
            this.uxButtonScreenSize.Location = new System.Drawing.Point(332, 0);
            this.uxButtonScreenSize.Name = "uxButtonScreenSize";
            this.uxButtonScreenSize.ShowSubItems = false;
            this.uxButtonScreenSize.Size = new System.Drawing.Size(44, 37);
            this.uxButtonScreenSize.TabIndex = 32;
            this.uxButtonScreenSize.Tooltip = "由25%调至50%";
            this.uxButtonScreenSize.Click += new System.EventHandler(this.UxButtonScreenClick);
            // 
            // cmbBoxPlayRate
            // 
            this.cmbBoxPlayRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxPlayRate.FormattingEnabled = true;
            this.cmbBoxPlayRate.Location = new System.Drawing.Point(183, 9);
            this.cmbBoxPlayRate.Name = "cmbBoxPlayRate";
            this.cmbBoxPlayRate.Size = new System.Drawing.Size(58, 20);
            this.cmbBoxPlayRate.TabIndex = 28;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.uxButtonStop);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel8.Location = new System.Drawing.Point(132, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(44, 37);
            this.panel8.TabIndex = 27;
            // 
            // uxButtonStop
            // 
            this.uxButtonStop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonStop.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxButtonStop.FocusCuesEnabled = false;
            this.uxButtonStop.Location = new System.Drawing.Point(0, 0);
            this.uxButtonStop.Name = "uxButtonStop";
            this.uxButtonStop.ShowSubItems = false;
            this.uxButtonStop.Size = new System.Drawing.Size(44, 37);
            this.uxButtonStop.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonStop.TabIndex = 22;
            this.uxButtonStop.Tooltip = "停止";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.buttonX4);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(88, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(44, 37);
            this.panel7.TabIndex = 26;
            // 
            // buttonX4
            // 
            this.buttonX4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonX4.FocusCuesEnabled = false;
            this.buttonX4.Location = new System.Drawing.Point(0, 0);
            this.buttonX4.Name = "buttonX4";
            this.buttonX4.Size = new System.Drawing.Size(44, 37);
            this.buttonX4.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX4.TabIndex = 21;
            this.buttonX4.Tooltip = "下一节";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.uxButtonPlay);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(44, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(44, 37);
            this.panel6.TabIndex = 25;
            // 
            // uxButtonPlay
            // 
            this.uxButtonPlay.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.uxButtonPlay.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.uxButtonPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxButtonPlay.FocusCuesEnabled = false;
            this.uxButtonPlay.Location = new System.Drawing.Point(0, 0);
            this.uxButtonPlay.Name = "uxButtonPlay";
            this.uxButtonPlay.Size = new System.Drawing.Size(44, 37);
            this.uxButtonPlay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxButtonPlay.TabIndex = 18;
            this.uxButtonPlay.Tooltip = "播放";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.buttonX3);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(44, 37);
            this.panel5.TabIndex = 24;
            // 
            // buttonX3
            // 
            this.buttonX3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonX3.FocusCuesEnabled = false;
            this.buttonX3.Location = new System.Drawing.Point(0, 0);
            this.buttonX3.Name = "buttonX3";
            this.buttonX3.Size = new System.Drawing.Size(44, 37);
            this.buttonX3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX3.TabIndex = 20;
            this.buttonX3.Tooltip = "上一节";
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.AutoExpandOnClick = true;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX1.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonX1.FocusCuesEnabled = false;
            this.buttonX1.Location = new System.Drawing.Point(376, 0);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(48, 37);
            this.buttonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
            this.buttonX1.TabIndex = 23;
            this.buttonX1.TabStop = false;
            this.buttonX1.Tooltip = "音量控制";
            // 
            // itemContainer1
            // 
            this.itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.uxProgressBarVolume});
            this.itemContainer1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // uxProgressBarVolume
            // 
            this.uxProgressBarVolume.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.uxProgressBarVolume.ChunkGradientAngle = 0F;
            this.uxProgressBarVolume.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uxProgressBarVolume.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.uxProgressBarVolume.Name = "uxProgressBarVolume";
            this.uxProgressBarVolume.RecentlyUsed = false;
            this.uxProgressBarVolume.Text = "progressBarItem1";
            this.uxProgressBarVolume.Width = 200;
            // 
            // uxLabelProcessPlay
            // 
            this.uxLabelProcessPlay.BackColor = System.Drawing.Color.Transparent;
            this.uxLabelProcessPlay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.uxLabelProcessPlay.Dock = System.Windows.Forms.DockStyle.Right;
            this.uxLabelProcessPlay.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uxLabelProcessPlay.ForeColor = System.Drawing.Color.Black;
            this.uxLabelProcessPlay.Location = new System.Drawing.Point(424, 0);
            this.uxLabelProcessPlay.Name = "uxLabelProcessPlay";
            this.uxLabelProcessPlay.Size = new System.Drawing.Size(54, 37);
            this.uxLabelProcessPlay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxLabelProcessPlay.TabIndex = 17;
            this.uxLabelProcessPlay.Text = "00:00:00";
            // 
            // uxSliderVolume
            // 
            this.uxSliderVolume.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.uxSliderVolume.DecreaseTooltip = "音量降低";
            this.uxSliderVolume.FocusCuesEnabled = false;
            this.uxSliderVolume.IncreaseTooltip = "音量增加";
            this.uxSliderVolume.LabelVisible = false;
            this.uxSliderVolume.Location = new System.Drawing.Point(259, 9);
            this.uxSliderVolume.Maximum = 200;
            this.uxSliderVolume.Name = "uxSliderVolume";
            this.uxSliderVolume.Size = new System.Drawing.Size(93, 23);
            this.uxSliderVolume.Step = 20;
            this.uxSliderVolume.TabIndex = 29;
            this.uxSliderVolume.TabStop = false;
            this.uxSliderVolume.Text = "音量";
            this.uxSliderVolume.TrackMarker = false;
            this.uxSliderVolume.Value = 100;
            this.uxSliderVolume.ValueChanged += new System.EventHandler(this.uxSliderVolume_ValueChanged);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.uxProgressBarPlay);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(478, 10);
            this.panel3.TabIndex = 0;
            // 
            // uxProgressBarPlay
            // 
            this.uxProgressBarPlay.BackColor = System.Drawing.Color.White;
            this.uxProgressBarPlay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.uxProgressBarPlay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uxProgressBarPlay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxProgressBarPlay.FocusCuesEnabled = false;
            this.uxProgressBarPlay.ForeColor = System.Drawing.Color.Black;
            this.uxProgressBarPlay.Location = new System.Drawing.Point(0, 0);
            this.uxProgressBarPlay.Name = "uxProgressBarPlay";
            this.uxProgressBarPlay.Size = new System.Drawing.Size(478, 10);
            this.uxProgressBarPlay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.uxProgressBarPlay.TabIndex = 3;
            this.uxProgressBarPlay.TabStop = false;
            this.uxProgressBarPlay.Text = "进度";
            // 
            // UxListViewer
            // 
            this.UxListViewer.BackColor = System.Drawing.Color.White;
            // 
            // UxListViewer.ControlBox.CloseBox
            // 
            this.UxListViewer.ControlBox.CloseBox.Name = "";
            // 
            // UxListViewer.ControlBox.MenuBox
            // 
            this.UxListViewer.ControlBox.MenuBox.Name = "";
            this.UxListViewer.ControlBox.Name = "";
            this.UxListViewer.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.UxListViewer.ControlBox.MenuBox,
            this.UxListViewer.ControlBox.CloseBox});
            this.UxListViewer.Controls.Add(this.superTabControlPanel1);
            this.UxListViewer.Controls.Add(this.superTabControlPanel2);
            this.UxListViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UxListViewer.ForeColor = System.Drawing.Color.Black;
            this.UxListViewer.Location = new System.Drawing.Point(0, 0);
            this.UxListViewer.Name = "UxListViewer";
            this.UxListViewer.ReorderTabsEnabled = true;
            this.UxListViewer.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.UxListViewer.SelectedTabIndex = 0;
            this.UxListViewer.Size = new System.Drawing.Size(478, 196);
            this.UxListViewer.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.UxListViewer.TabIndex = 2;
            this.UxListViewer.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.uxTabPosition,
            this.superTabItem2});
            this.UxListViewer.Text = "superTabControl1";
            // 
            // superTabControlPanel1
            // 
            this.superTabControlPanel1.Controls.Add(this.uxAdvTreeTimeline);
            this.superTabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel1.Location = new System.Drawing.Point(0, 28);
            this.superTabControlPanel1.Name = "superTabControlPanel1";
            this.superTabControlPanel1.Size = new System.Drawing.Size(478, 168);
            this.superTabControlPanel1.TabIndex = 1;
            this.superTabControlPanel1.TabItem = this.uxTabPosition;
            // 
            // uxAdvTreeTimeline
            // 
            this.uxAdvTreeTimeline.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.uxAdvTreeTimeline.AllowDrop = true;
            this.uxAdvTreeTimeline.BackColor = System.Drawing.Color.White;
            this.uxAdvTreeTimeline.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.uxAdvTreeTimeline.Columns.Add(this.columnHeader1);
            this.uxAdvTreeTimeline.Columns.Add(this.columnHeader2);
            this.uxAdvTreeTimeline.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxAdvTreeTimeline.ExpandWidth = 0;
            this.uxAdvTreeTimeline.ForeColor = System.Drawing.Color.Black;
            this.uxAdvTreeTimeline.GridRowLines = true;
            this.uxAdvTreeTimeline.Indent = 0;
            this.uxAdvTreeTimeline.Location = new System.Drawing.Point(0, 0);
            this.uxAdvTreeTimeline.Name = "uxAdvTreeTimeline";
            this.uxAdvTreeTimeline.NodesConnector = this.nodeConnector1;
            this.uxAdvTreeTimeline.NodeStyle = this.elementStyle1;
            this.uxAdvTreeTimeline.PathSeparator = ";";
            this.uxAdvTreeTimeline.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
            this.uxAdvTreeTimeline.Size = new System.Drawing.Size(478, 168);
            this.uxAdvTreeTimeline.TabIndex = 1;
            this.uxAdvTreeTimeline.Text = "uxAdvTreeTimeline";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Text = "时间";
            this.columnHeader1.Width.Absolute = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "标题";
            this.columnHeader2.Width.Absolute = 170;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // uxTabPosition
            // 
            this.uxTabPosition.AttachedControl = this.superTabControlPanel1;
            this.uxTabPosition.GlobalItem = false;
            this.uxTabPosition.Name = "uxTabPosition";
            this.uxTabPosition.Text = "课程小节";
            // 
            // superTabControlPanel2
            // 
            this.superTabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel2.Location = new System.Drawing.Point(0, 0);
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            this.superTabControlPanel2.Size = new System.Drawing.Size(320, 196);
            this.superTabControlPanel2.TabIndex = 0;
            this.superTabControlPanel2.TabItem = this.superTabItem2;
            this.superTabControlPanel2.Visible = false;
            // 
            // superTabItem2
            // 
            this.superTabItem2.AttachedControl = this.superTabControlPanel2;
            this.superTabItem2.GlobalItem = false;
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Text = "播放记录";
            // 
            // itemContainer13
            // 
            this.itemContainer13.BackgroundStyle.Class = "Office2007StatusBarBackground2";
            this.itemContainer13.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelPosition});
            this.itemContainer13.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // labelPosition
            // 
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.PaddingLeft = 2;
            this.labelPosition.PaddingRight = 2;
            this.labelPosition.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.labelPosition.Width = 100;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // PlayForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 570);
            this.Controls.Add(this.uxPanelLesson);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.ribbonControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PlayForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "星辰课堂离线课件播放器6.1.0";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PlayFormFormClosed);
            this.Load += new System.EventHandler(this.PlayForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.uxPanelLesson.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UxListViewer)).EndInit();
            this.UxListViewer.ResumeLayout(false);
            this.superTabControlPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvTreeTimeline)).EndInit();
            this.ResumeLayout(false);

        }

        protected DevComponents.DotNetBar.StyleManager styleManager1;
        protected System.Windows.Forms.Panel uxPanelLesson;
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.RibbonControl ribbonControl1;
        private DevComponents.DotNetBar.ButtonItem menuFile;
        private DevComponents.DotNetBar.ButtonItem menuRegister;
        private DevComponents.DotNetBar.ButtonItem menuHelp;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem uxDropdownButtonOpen;
        private DevComponents.DotNetBar.ButtonItem uxDropdownButtonExit;
        private DevComponents.DotNetBar.ButtonItem btnItemCertImport;
        private DevComponents.DotNetBar.ButtonItem btnItemHelp;
        private DevComponents.DotNetBar.ButtonItem btnItemCopyright;
        private DevComponents.DotNetBar.ButtonItem btnItemExamNews;
        private DevComponents.DotNetBar.ButtonItem btnItemOlExam;
        private DevComponents.DotNetBar.ButtonItem btnItemForum;
        private DevComponents.DotNetBar.ButtonItem btnItemExamBooks;
        private DevComponents.DotNetBar.ButtonItem btnItemConsult;
        private DevComponents.DotNetBar.ButtonItem uxButtonItemClose;
        private DevComponents.DotNetBar.ItemContainer itemContainer13;
        private DevComponents.DotNetBar.LabelItem labelPosition;
        /// <summary>
        /// Panel1 holds the video column in splitContainer2 and Panel2 holds the handout viewer
        /// that AddViewer fills; SplitterDistance sets the width of the video column.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Horizontal split: Panel1 holds the video and its controls and Panel2 the section list;
        /// SplitterDistance sets the height of the video area.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Public field; UxVideoScreenSizeChanged re-parents it between panel2 and the full-screen
        /// form.
        /// </summary>
        public Mivinex.OfflineLesson.MediaPlayer.Winforms.VlcPlayerControl UxVlcControl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel8;
        private DevComponents.DotNetBar.ButtonX uxButtonStop;
        private System.Windows.Forms.Panel panel7;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private System.Windows.Forms.Panel panel6;
        private DevComponents.DotNetBar.ButtonX uxButtonPlay;
        private System.Windows.Forms.Panel panel5;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ProgressBarItem uxProgressBarVolume;
        private DevComponents.DotNetBar.LabelX uxLabelProcessPlay;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Range 0–100 set in InitPlayer; painted with section markers and used for click seeking.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ProgressBarX uxProgressBarPlay;
        private DevComponents.DotNetBar.SuperTabControl UxListViewer;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
        /// <summary>
        /// Section list with one row per timeline entry and the entry's flag in each node's Tag.
        /// </summary>
        private DevComponents.AdvTree.AdvTree uxAdvTreeTimeline;
        private DevComponents.AdvTree.ColumnHeader columnHeader1;
        private DevComponents.AdvTree.ColumnHeader columnHeader2;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.SuperTabItem uxTabPosition;
        private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private DevComponents.DotNetBar.LabelItem uxLabelItemTimeShow;
        /// <summary>
        /// Enabled in the designer with a 1000 ms interval to refresh the status bar clock.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Bound to _playRateDt; disabled by Stop and enabled again when playback starts.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBoxPlayRate;
        private DevComponents.DotNetBar.Controls.Slider uxSliderVolume;
        /// <summary>
        /// Its Image is the state of the size toggle, matched against screenSizeDict.
        /// </summary>
        private DevComponents.DotNetBar.ButtonX uxButtonScreenSize;

        #endregion 组件设计器中的代码

        /// <summary>
        /// 视频播放区域尺寸
        /// </summary>
        public enum VideoScreenType
        {
            /// <summary>
            /// Values stored in screenSizeDict; UxVideoScreenSizeChanged acts on the 25 and 50
            /// states and does nothing for the others.
            /// </summary>
            VideoSizePercent25 = 0,
            VideoSizePercent50 = 1,
            VideoSizePercent75 = 2,
            VideoSizePercent100 = 3
        }

        #endregion 窗体事件处理
    }
}
