// Stand-in for WPF's System.Windows.Media.MediaPlayer (PresentationCore), which Mono does not have.
// It is the game's sound device: it keeps the volume and position MediaMP gives it and plays nothing.
using System;

namespace System.Windows.Media
{
    public class MediaPlayer
    {
        public double Volume { get; set; }
        public TimeSpan Position { get; set; }

        public event EventHandler MediaEnded;

        public void Open(Uri source)
        {
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
