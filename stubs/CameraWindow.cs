// Stand-in for the webcam capture control (CysabexCamCapture.CameraWindow), used by the client's video
// panel (018 CysabexVedioControls). There is no camera here: the device list is empty, Start() only
// marks the control as running and raises ImageCaptured once with a blank frame of the control's size,
// Stop() ends it. The control paints that frame like the real preview would.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CysabexCamCapture
{
    public class CameraWindow : Control
    {
        public delegate void CysabexCamCapturesEventHandler(object source, Image e);

        public event CysabexCamCapturesEventHandler ImageCaptured;

        private Image _Frame;

        /// <summary>The capture device object (none here).</summary>
        public object Camera;

        public bool IsRunning { get; private set; }

        public string[] GetCameraNameList()
        {
            return new string[0];
        }

        public string[] GetCameraList()
        {
            return new string[0];
        }

        public void Start()
        {
            Start(null);
        }

        public void Start(string device)
        {
            IsRunning = true;
            _Frame = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(_Frame))
            {
                g.Clear(Color.Black);
            }
            Invalidate();
            if (ImageCaptured != null)
            {
                ImageCaptured(this, _Frame);
            }
        }

        public void Stop()
        {
            IsRunning = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Frame != null)
            {
                e.Graphics.DrawImage(_Frame, ClientRectangle);
            }
        }
    }
}
