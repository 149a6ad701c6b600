/*
 * Wraps libvlc through P/Invoke to play media into this control's X11 window. Initialize must run
 * first: it creates the libvlc instance and player, turns off libvlc's own mouse and key handling,
 * and attaches one callback to seven player events. Uninitialize stops the player and releases
 * both handles. Play loads a file path, binds the window, applies the stored volume and rate, and
 * starts playback. Callbacks arrive on libvlc's thread and are passed with BeginInvoke to the UI
 * thread, where they become this control's events.
 */
namespace Mivinex.OfflineLesson.MediaPlayer.Winforms
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using DZ.MediaPlayer.Vlc.Io;

    /// <summary>
    /// 播放器状态
    /// </summary>
    public enum VlcPlayerControlState
    {
        Stopped,
        Playing,
        Paused
    }

    /// <summary>
    /// 视频播放控件：通过 libvlc（libvlc.so.5）把视频播放到本控件的窗口里，
    /// 播放状态、时间和位置都取自 libvlc，事件在控件所在线程上引发。
    /// </summary>
    public class VlcPlayerControl : Control
    {
        private const string LibVlc = "libvlc.so.5";

        /// <summary>
        /// Cdecl matches the C callback convention; the delegate instance must stay referenced for
        /// as long as it is attached.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void VlcEventCallback(IntPtr vlcEvent, IntPtr userData);

        [DllImport(LibVlc)] private static extern IntPtr libvlc_new(int argc, string[] argv);
        [DllImport(LibVlc)] private static extern void libvlc_release(IntPtr instance);
        /// <summary>
        /// The path is passed as raw bytes so Play controls the encoding and the terminating NUL.
        /// </summary>
        [DllImport(LibVlc)] private static extern IntPtr libvlc_media_new_path(IntPtr instance, byte[] path);
        [DllImport(LibVlc)] private static extern void libvlc_media_release(IntPtr media);
        [DllImport(LibVlc)] private static extern IntPtr libvlc_media_player_new(IntPtr instance);
        [DllImport(LibVlc)] private static extern void libvlc_media_player_release(IntPtr player);
        [DllImport(LibVlc)] private static extern void libvlc_media_player_set_media(IntPtr player, IntPtr media);
        /// <summary>
        /// Takes a 32-bit X11 window id, so callers narrow the handle to uint.
        /// </summary>
        [DllImport(LibVlc)] private static extern void libvlc_media_player_set_xwindow(IntPtr player, uint drawable);
        [DllImport(LibVlc)] private static extern int libvlc_media_player_play(IntPtr player);
        [DllImport(LibVlc)] private static extern void libvlc_media_player_pause(IntPtr player);
        [DllImport(LibVlc)] private static extern void libvlc_media_player_stop(IntPtr player);
        [DllImport(LibVlc)] private static extern float libvlc_media_player_get_position(IntPtr player);
        [DllImport(LibVlc)] private static extern void libvlc_media_player_set_position(IntPtr player, float position);
        /// <summary>
        /// Times are 64-bit milliseconds; the Time getter clamps negative results to zero.
        /// </summary>
        [DllImport(LibVlc)] private static extern long libvlc_media_player_get_time(IntPtr player);
        [DllImport(LibVlc)] private static extern void libvlc_media_player_set_time(IntPtr player, long time);
        [DllImport(LibVlc)] private static extern int libvlc_media_player_set_rate(IntPtr player, float rate);
        [DllImport(LibVlc)] private static extern int libvlc_media_player_get_state(IntPtr player);
        [DllImport(LibVlc)] private static extern int libvlc_audio_set_volume(IntPtr player, int volume);
        [DllImport(LibVlc)] private static extern void libvlc_video_set_mouse_input(IntPtr player, uint on);
        [DllImport(LibVlc)] private static extern void libvlc_video_set_key_input(IntPtr player, uint on);
        [DllImport(LibVlc)] private static extern IntPtr libvlc_media_player_event_manager(IntPtr player);
        [DllImport(LibVlc)] private static extern int libvlc_event_attach(IntPtr eventManager, int eventType, VlcEventCallback callback, IntPtr userData);

        /// <summary>
        /// Event type codes passed to libvlc_event_attach and compared with the first int of each
        /// incoming event.
        /// </summary>
        private const int EventPlaying = 0x104;
        private const int EventPaused = 0x105;
        private const int EventStopped = 0x106;
        private const int EventEndReached = 0x109;
        private const int EventError = 0x10A;
        private const int EventTimeChanged = 0x10B;
        private const int EventPositionChanged = 0x10C;

        /// <summary>
        /// _player being non-zero is the only thing IsInitialized tests.
        /// </summary>
        private IntPtr _instance;
        private IntPtr _player;
        /// <summary>
        /// Holding the delegate in a field keeps the GC from collecting it while libvlc still calls
        /// it.
        /// </summary>
        private VlcEventCallback _callback;
        /// <summary>
        /// The form from Initialize, used to marshal events while this control has no window handle
        /// yet.
        /// </summary>
        private Control _invoker;
        /// <summary>
        /// _position and _time keep values set before initialization; once initialized, the getters
        /// read libvlc instead.
        /// </summary>
        private double _position;
        private TimeSpan _time;
        /// <summary>
        /// Starts at 0, so Play applies no rate until a positive value is set.
        /// </summary>
        private float _rate;
        /// <summary>
        /// Defaults to 100 and is reapplied on every Play.
        /// </summary>
        private int _volume = 100;

        public VlcPlayerControl()
        {
            BackColor = System.Drawing.Color.Black;
        }

        public event EventHandler PositionChanged;
        public event EventHandler TimeChanged;
        public event EventHandler StateChanged;
        public event EventHandler Stopped;
        public event EventHandler EndReached;

        public bool IsInitialized
        {
            get { return _player != IntPtr.Zero; }
        }

        public VlcPlayerControlState State
        {
            get
            {
                if (!IsInitialized) return VlcPlayerControlState.Stopped;
                // Codes 1 to 3 report Playing, 4 reports Paused, and any other code reports
                // Stopped.
                switch (libvlc_media_player_get_state(_player))
                {
                    case 1:
                    case 2:
                    case 3:
                        return VlcPlayerControlState.Playing;
                    case 4:
                        return VlcPlayerControlState.Paused;
                    default:
                        return VlcPlayerControlState.Stopped;
                }
            }
        }

        /// <summary>播放位置，0-1</summary>
        public double Position
        {
            // A negative position from libvlc is clamped to 0.
            get { return IsInitialized ? Math.Max(libvlc_media_player_get_position(_player), 0f) : _position; }
            set
            {
                _position = value;
                if (IsInitialized) libvlc_media_player_set_position(_player, (float)value);
            }
        }

        public TimeSpan Time
        {
            get { return IsInitialized ? TimeSpan.FromMilliseconds(Math.Max(libvlc_media_player_get_time(_player), 0)) : _time; }
            set
            {
                _time = value;
                if (IsInitialized) libvlc_media_player_set_time(_player, (long)value.TotalMilliseconds);
            }
        }

        public float Rate
        {
            get { return _rate; }
            set
            {
                _rate = value;
                // A rate of zero or below is stored but never sent to libvlc.
                if (IsInitialized && value > 0) libvlc_media_player_set_rate(_player, value);
            }
        }

        public int Volume
        {
            get { return _volume; }
            set
            {
                _volume = value;
                if (IsInitialized) libvlc_audio_set_volume(_player, value);
            }
        }

        /// <summary>
        /// Must run before Play; the given form becomes the fallback target for marshalling events.
        /// </summary>
        public void Initialize(Form form)
        {
            _invoker = form;
            // These options stop libvlc from drawing the title or on-screen display over the
            // video.
            _instance = libvlc_new(2, new[] { "--no-video-title-show", "--no-osd" });
            if (_instance == IntPtr.Zero)
            {
                throw new InvalidOperationException("无法初始化 libvlc");
            }
            _player = libvlc_media_player_new(_instance);
            // With libvlc's mouse and key handling off, that input is left to the hosting window
            // instead of the video output.
            libvlc_video_set_mouse_input(_player, 0);
            libvlc_video_set_key_input(_player, 0);
            // Stored before attaching so the delegate outlives this method.
            _callback = OnVlcEvent;
            IntPtr eventManager = libvlc_media_player_event_manager(_player);
            foreach (int eventType in new[] { EventPlaying, EventPaused, EventStopped, EventEndReached, EventError, EventTimeChanged, EventPositionChanged })
            {
                // userData is unused; OnVlcEvent reaches this control through the delegate's
                // target.
                libvlc_event_attach(eventManager, eventType, _callback, IntPtr.Zero);
            }
        }

        /// <summary>
        /// The player is stopped before release; zeroing the handles makes Stop, PauseOrResume and
        /// the setters skip libvlc afterwards.
        /// </summary>
        public void Uninitialize()
        {
            if (!IsInitialized) return;
            libvlc_media_player_stop(_player);
            libvlc_media_player_release(_player);
            libvlc_release(_instance);
            _player = IntPtr.Zero;
            _instance = IntPtr.Zero;
        }

        /// <summary>
        /// Precondition: Initialize has run, because _instance and _player are used here without
        /// checks.
        /// </summary>
        public void Play(MediaInput media)
        {
            // libvlc reads a NUL-terminated UTF-8 string, so 'a.mp4' becomes 6 bytes.
            IntPtr vlcMedia = libvlc_media_new_path(_instance, Encoding.UTF8.GetBytes(media.Source + "\0"));
            libvlc_media_player_set_media(_player, vlcMedia);
            // The player keeps its own reference to the media, so this releases only the local
            // one.
            libvlc_media_release(vlcMedia);
            // Reading Handle creates the window if needed; the id is set on every Play in case the
            // window was recreated.
            libvlc_media_player_set_xwindow(_player, (uint)Handle.ToInt64());
            libvlc_audio_set_volume(_player, _volume);
            libvlc_media_player_play(_player);
            // The rate is applied after playback starts, and rates of 0 or less are skipped.
            if (_rate > 0) libvlc_media_player_set_rate(_player, _rate);
        }

        public void Stop()
        {
            if (IsInitialized) libvlc_media_player_stop(_player);
        }

        /// <summary>
        /// libvlc's pause call toggles, so one call either pauses or resumes.
        /// </summary>
        public void PauseOrResume()
        {
            if (IsInitialized) libvlc_media_player_pause(_player);
        }

        /// <summary>
        /// When the window is recreated, libvlc is pointed at the new window id.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (IsInitialized) libvlc_media_player_set_xwindow(_player, (uint)Handle.ToInt64());
        }

        /// <summary>libvlc 的线程上调用：转到控件线程再引发事件</summary>
        private void OnVlcEvent(IntPtr vlcEvent, IntPtr userData)
        {
            // The event type is the first int of the native event struct.
            int eventType = Marshal.ReadInt32(vlcEvent);
            // The control itself is preferred; until it has a handle, the form from Initialize is
            // used.
            Control invoker = IsHandleCreated ? this : _invoker;
            try
            {
                // Skips a target that has no handle or is disposed; the catch covers the handle
                // disappearing between this check and BeginInvoke.
                if (invoker != null && invoker.IsHandleCreated && !invoker.IsDisposed)
                {
                    // BeginInvoke does not wait, so libvlc's thread is never blocked on the UI
                    // thread.
                    invoker.BeginInvoke((MethodInvoker)(() => RaiseEvent(eventType)));
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Time and position changes raise only their own event. Stop and end raise StateChanged,
        /// then their specific event. Playing, paused and error raise StateChanged alone.
        /// </summary>
        private void RaiseEvent(int eventType)
        {
            switch (eventType)
            {
                case EventTimeChanged:
                    Raise(TimeChanged);
                    break;
                case EventPositionChanged:
                    Raise(PositionChanged);
                    break;
                case EventStopped:
                    Raise(StateChanged);
                    Raise(Stopped);
                    break;
                case EventEndReached:
                    Raise(StateChanged);
                    Raise(EndReached);
                    break;
                default:
                    Raise(StateChanged);
                    break;
            }
        }

        private void Raise(EventHandler handler)
        {
            // The handler arrives as a copied reference, so a handler removed in the meantime
            // cannot turn into a null call.
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
