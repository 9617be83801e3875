// Stand-in for the webcam capture control (CysabexCamCapture.CameraWindow), used by the client's video
// panel (018 CysabexVedioControls). There is no camera here: the device list holds one generated camera,
// Start() raises ImageCaptured five times a second with a generated 320x240 frame (a moving bar and the
// frame number) until Stop(). The control paints the last frame like the real preview would.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CysabexCamCapture
{
    public class CameraWindow : Control
    {
        public delegate void CysabexCamCapturesEventHandler(object source, Image e);

        public event CysabexCamCapturesEventHandler ImageCaptured;

        private Image _Frame;
        private System.Threading.Timer _Timer;
        private int _Count;

        /// <summary>The capture device object (none here).</summary>
        public object Camera;

        public bool IsRunning { get; private set; }

        public string[] GetCameraNameList()
        {
            return new string[] { "Generated camera" };
        }

        public string[] GetCameraList()
        {
            return new string[] { "generated:0" };
        }

        public void Start()
        {
            Start(null);
        }

        public void Start(string device)
        {
            Stop();
            IsRunning = true;
            _Timer = new System.Threading.Timer(Capture, null, 0, 200);
        }

        private void Capture(object state)
        {
            if (!IsRunning)
            {
                return;
            }
            int n = Interlocked.Increment(ref _Count);
            Bitmap frame = new Bitmap(320, 240);
            using (Graphics g = Graphics.FromImage(frame))
            {
                g.Clear(Color.DarkGreen);
                g.FillRectangle(Brushes.Yellow, (n * 10) % 320, 80, 10, 80);
                g.DrawString(n.ToString(), SystemFonts.DefaultFont, Brushes.White, 4, 4);
            }
            _Frame = (Image)frame.Clone();
            if (IsHandleCreated)
            {
                try { BeginInvoke(new MethodInvoker(Invalidate)); } catch { }
            }
            if (ImageCaptured != null)
            {
                ImageCaptured(this, frame);
            }
        }

        public void Stop()
        {
            IsRunning = false;
            if (_Timer != null)
            {
                _Timer.Dispose();
                _Timer = null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image f = _Frame;
            if (f != null)
            {
                e.Graphics.DrawImage(f, ClientRectangle);
            }
        }
    }
}
