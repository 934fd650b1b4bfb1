// Stand-in for WPF's System.Windows.Media.MediaPlayer (PresentationCore), which Mono does not have.
// It is the game's sound device: it keeps what MediaMP gives it and plays nothing.
using System;

namespace System.Windows.Media
{
    public class MediaPlayer
    {
        public double Volume { get; set; }
        public TimeSpan Position { get; set; }
        private Uri source;

        public event EventHandler MediaEnded;

        public void Open(Uri source)
        {
            this.source = source;
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
