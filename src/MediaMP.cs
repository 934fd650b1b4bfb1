using System;
using System.Media;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

class MediaMP
{
    public Uri _uri;
    private double _vol;
    private MediaPlayer m = new MediaPlayer();

    public MediaMP(string uri, double vol)
    {
        this._uri = new Uri("file:///" + Application.StartupPath + "/" + uri); //相対パス化
        this._vol = vol;

        m.Volume = 0; //初期化用
        m.Open(_uri);
    }

    public void PlayMP()
    {
        //一回再生
        m.Volume = _vol;
        m.Position = TimeSpan.Zero; //出力位置をリセット
        m.Play();
        Console.WriteLine("Playしたよ！");
    }

    public void RoopPlayMP()
    {
        //ループ再生
        Console.WriteLine("RoopPlayMP ST");
        m.MediaEnded += new EventHandler((object sender, EventArgs ea) =>
        {
            MediaPlayer player = (MediaPlayer)sender;
            player.Position = TimeSpan.Zero; //出力位置をリセット
            player.Play();
        });
        m.Volume = _vol;
        m.Play(); //一度再生設定
        Console.WriteLine("RoopPlayしたよ！");

    }

    public void PauseMP()
    {
    }

    public void StopMP()
    {
        m.Stop();
        Console.WriteLine("Stopしたよ！");
    }
}
