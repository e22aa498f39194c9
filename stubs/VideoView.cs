// Stand-in for LibVLCSharp.WinForms, which NuGet does not serve: a control that shows its
// MediaPlayer's video inside itself by handing LibVLC its X11 window once the window exists.
using System;
using System.Windows.Forms;
using LibVLCSharp.Shared;

namespace LibVLCSharp.WinForms
{
    public class VideoView : Control
    {
        private MediaPlayer mediaPlayer;

        public MediaPlayer MediaPlayer
        {
            get => mediaPlayer;
            set
            {
                mediaPlayer = value;
                Enlazar();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Enlazar();
        }

        private void Enlazar()
        {
            if (mediaPlayer != null && IsHandleCreated)
                mediaPlayer.XWindow = (uint)Handle;
        }
    }
}
