/*
 * Wraps one WPF MediaPlayer per sound file, resolving the name against the program's startup
 * folder and playing it once or on a loop at a fixed volume.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

class MediaMP
{
    public Uri _uri;
    private double _vol;
    private MediaPlayer _player = new MediaPlayer();

    public MediaMP(string uri, double vol)
    {
        this._uri = new Uri("file:///" + Application.StartupPath + "/" + uri); //相対パス化
        this._vol = vol;

        // The volume stays 0 while opening and is raised only by the play methods.
        _player.Volume = 0; //初期化用
        _player.Open(_uri);
    }

    public void PlayMP()
    {
        //一回再生
        _player.Volume = _vol;
        _player.Position = TimeSpan.Zero; //出力位置をリセット
        _player.Play();
        Console.WriteLine("Playしたよ！");
    }

    public void RoopPlayMP()
    {
        //ループ再生
        Console.WriteLine("RoopPlayMP ST");
        // On each end of the media the handler rewinds and plays again; each call attaches one
        // more such handler.
        _player.MediaEnded += new EventHandler((object sender, EventArgs ea) =>
        {
            MediaPlayer player = (MediaPlayer)sender;
            player.Position = TimeSpan.Zero; //出力位置をリセット
            player.Play();
        });
        _player.Volume = _vol;
        _player.Play(); //一度再生設定
        Console.WriteLine("RoopPlayしたよ！");

    }

    public void PauseMP()
    {
    }

    public void StopMP()
    {
        _player.Stop();
        Console.WriteLine("Stopしたよ！");
    }
}
