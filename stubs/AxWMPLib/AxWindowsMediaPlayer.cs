// Plain stand-in for the Windows Media Player ActiveX control (AxWMPLib), a renderer that Linux does
// not have. It holds only the members that the MOVIE plug-in calls, keeps the file set in URL and
// shows a black area in place of the video.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Settings _settings = new Settings();
        private readonly Controls _controls = new Controls();

        public AxWindowsMediaPlayer()
        {
            BackColor = System.Drawing.Color.Black;
        }

        public AxHost.State OcxState { get; set; }

        /// <summary>再生するファイル</summary>
        public string URL { get; set; }

        public Settings settings { get { return _settings; } }

        public Controls Ctlcontrols { get { return _controls; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public class Settings
        {
            public void setMode(string mode, bool value)
            {
            }
        }

        public class Controls
        {
            public void play()
            {
            }

            public void stop()
            {
            }
        }
    }
}
