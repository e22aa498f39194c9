// Stand-in for LibVLCSharp.WinForms, which NuGet does not serve: a control that shows its
// MediaPlayer's video inside itself by handing LibVLC its X11 window, made at once (with the
// form's) so that both are there before the first Play.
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
                if (value != null)
                {
                    // The form's window first, so that this one is made inside it.
                    FindForm()?.Handle.ToInt64();
                    value.XWindow = (uint)Handle;
                }
            }
        }
    }
}
