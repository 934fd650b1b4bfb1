/*
 * Runs the game as one Windows Forms window driven by a 50 millisecond timer. Static scene flags
 * decide which component gets input each tick and which is painted. Key presses are kept in
 * mDownKey as counters, not booleans. Each frame is drawn into the shared mScreen bitmap and then
 * scaled into the window with its aspect ratio kept. When the player's HP reaches 0, normal input
 * stops and ProgramTimer counts down to the title.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class Program : Form
{
    //画像クラス
    public Title mTitle = new Title();
    public Battle mBattle = new Battle();
    public Map mMap = new Map();
    public Result mResult = new Result();
    public MapResource mMapRes = new MapResource();

    /// <summary>
    /// Every sound is opened when the class is first used, each with its own player and volume.
    /// MapMP is indexed by Map.MapIdx.
    /// </summary>
    public static MediaMP[] MapMP = { 
        new MediaMP(@"music\Town_BGM.mp3"           ,0.30), //マップ１
        new MediaMP(@"music\天翔る飛空艇.mp3"          ,0.09), //マップ2
    };
    public static MediaMP TitleMP       = new MediaMP(@"music\～傷だらけの再開～.mp3"      , 0.15);
    public static MediaMP EndTitleMP    = new MediaMP(@"music\EndTitle.mp3"             , 0.10);
    public static MediaMP MeetEnemyMP   = new MediaMP(@"music\MeetEnemy.mp3"            , 0.20);

    public static MediaMP[] BattleAttackVoiceMP = {
        new MediaMP(@"music\「とう！」.mp3"          , 0.25),
        new MediaMP(@"music\「甘い！」.mp3"          , 0.25),
        new MediaMP(@"music\「くらえ！」.mp3"        , 0.25)
    };
    public static MediaMP BattleStartVoiceMP     = new MediaMP(@"music\「さあ、行くぞ！」.mp3"     , 0.30);
    public static MediaMP BattleMysteryVoiceMP   = new MediaMP(@"music\「受けてみろ！奥義！」.mp3"   , 0.30);
    public static MediaMP BattleWinVoiceMP       = new MediaMP(@"music\「やった！」.mp3"          , 0.30);
    public static MediaMP BattleEscapeVoiceMP    = new MediaMP(@"music\「これは強敵だな…！」.mp3"  , 0.30);
    public static MediaMP BattleMP               = new MediaMP(@"music\音速ゴキブリとの戦い.mp3"   , 0.07);

    public static MediaMP WindowOpenMP      = new MediaMP(@"music\Open_Window.mp3"          , 0.15);
    public static MediaMP WindowCloseMP     = new MediaMP(@"music\Close_Window.mp3"         , 0.15);
    public static MediaMP WindowMoveMP      = new MediaMP(@"music\Move_Window.mp3"          , 0.11);

    public static MediaMP EnemyDamageMP     = new MediaMP(@"music\damage02.mp3"             , 0.12);
    public static MediaMP EnemyAttackMP     = new MediaMP(@"music\enemy-attack.mp3"         , 0.12);
    public static MediaMP DeathMP           = new MediaMP(@"music\teki-syoumetsu.mp3"       , 0.10);
    public static MediaMP EscapeMP          = new MediaMP(@"music\tousou-01.mp3"            , 0.10);
    public static MediaMP ExplosionMP       = new MediaMP(@"music\Explosion.mp3"            , 0.10);
    public static MediaMP HeelMP            = new MediaMP(@"music\kaifuku.mp3"              , 0.10);
    public static MediaMP PoisonMP          = new MediaMP(@"music\poison.mp3"               , 0.10);
    
    public static MediaMP FootstepMP        = new MediaMP(@"music\Footstep.mp3", 0.1);

    //切り替え用
    public static bool TitleScene    = true;
    /// <summary>
    /// Several flags can be true together. Painting layers the scenes as title, map, battle, then
    /// result. BattleDrawing keeps the battle painted under the result screen until ResultEND
    /// clears it.
    /// </summary>
    public static bool MapScene      = false;
    public static bool MapMenuScene  = false;
    public static bool BattleScene   = false;
    public static bool BattleDrawing = false;
    public static bool ResultScene   = false;

    public static bool KeyDown_Now = false;
    /// <summary>
    /// RepetitionMove keeps map input running even when MapScene is false.
    /// </summary>
    public static bool RepetitionMove = false;

    //ゲーム画面の大きさ
    public static int WIDTH  = 900;
    public static int HEIGHT = 600;

    //こいつ、保ち続けないとヤバイ
    public static Bitmap mScreen = new Bitmap(WIDTH, HEIGHT);

    //タイマー
    public static Timer tm = new Timer();

    //コントローラのキー保存配列
    public static int[] mDownKey = new int[7];
    SolidBrush sbWhite = new SolidBrush(Color.White);

    //ボタン連打防止
    int WaitCount = 0;

    /// <summary>
    /// Starting the timer here makes scene code run 20 times a second from the moment the form
    /// exists.
    /// </summary>
    public Program()
    {
        //大きさを反映　
        this.ClientSize = new Size(WIDTH, HEIGHT);

        //ダブルバッファ
        DoubleBuffered = true;

        //タイマーをセット
        tm.Interval = 50;
        tm.Tick += new System.EventHandler(timer);

        //タイマー(動いているだけ)始動
        tm.Start();

        TitleMP.RoopPlayMP();

        //音楽ファイルが読み込まれているか
        Console.WriteLine(Program.EnemyDamageMP._uri);
        Console.WriteLine("LvExpList.NeedExp = " + LvExpList.NeedExp.Length);
    }

    //タイマー処理
    private void timer(System.Object sender, EventArgs e)
    {
        //ボタン連打防止
        if (WaitCount == 20) WaitCount = 0;
        WaitCount++;

        // Once the player's HP is 0 or below, or a countdown is running, ticks skip normal input
        // and advance ProgramTimer. The map music is stopped only on the first such tick, while
        // DeathFlag is still false.
        if (Chara.Charas[0].mHP <= 0 || ProgramTimer.DeathFlag == true)
        {
            if(ProgramTimer.DeathFlag == false)
            {
                Program.MapMP[Map.MapIdx].StopMP();
                ProgramTimer.DeathFlag = true;
            }
            ProgramTimer.Timer_Tick();
            this.Invalidate();
            return;
        }

        //タイマー実行
        onTimer();
        //再描画
        this.Invalidate();
    }

    //キーダウン(キーがおされている間ずっと)
    protected override void OnKeyDown(KeyEventArgs e)
    {
        // A counter is 0 while its key is up. A press makes it nonzero, and onTimer adds 1 each
        // tick while the key is held, so 1 marks a fresh press. Key auto-repeat also adds here.
        // Indices 0 to 6 are Return, Up, Left, Down, Right, Space and Shift.
        if (e.KeyCode == Keys.Return) mDownKey[0]++;
        if (e.KeyCode == Keys.Up) mDownKey[1]++;
        if (e.KeyCode == Keys.Left) mDownKey[2]++;
        if (e.KeyCode == Keys.Down) mDownKey[3]++;
        if (e.KeyCode == Keys.Right) mDownKey[4]++;
        if (e.KeyCode == Keys.Space) mDownKey[5]++;
        if (e.KeyCode == Keys.ShiftKey) mDownKey[6]++;
    }

    //キーアップ(キーが離された時)
    protected override void OnKeyUp(KeyEventArgs e)
    {
        // Resetting to 0 lets the next press count as fresh.
        if (e.KeyCode == Keys.Return) mDownKey[0] = 0;
        if (e.KeyCode == Keys.Up) mDownKey[1] = 0;
        if (e.KeyCode == Keys.Left) mDownKey[2] = 0;
        if (e.KeyCode == Keys.Down) mDownKey[3] = 0;
        if (e.KeyCode == Keys.Right) mDownKey[4] = 0;
        if (e.KeyCode == Keys.Space) mDownKey[5] = 0;
        if (e.KeyCode == Keys.ShiftKey) mDownKey[6] = 0;
    }

    protected override void OnPaint(PaintEventArgs e)
    {     
        // Scenes always draw at the fixed 900 by 600 size into mScreen, and the result is scaled
        // only when copied to the window.
        Graphics g = Graphics.FromImage(mScreen);
        /*
         * Graphics : GDI+の描画先を表す
         * FromImage(new Bitmap) メソッド : Graphics の新しいインスタンスを作成する
         * FromImage(mScreen) : mScreenを描き込み対象にしたGraphicobjectを作成
         * 
         */

        if (Chara.Charas[0].mHP <= 0) { g.Dispose(); return; }

        //気合いで背景を作る
        g.FillRectangle(sbWhite, 0, 0, WIDTH, HEIGHT);

        //-----------スイッチ-----------
        //タイトル画面
        if (Program.TitleScene) mTitle.Paint(g);

        //マップ画面
        if (Program.MapScene) mMap.Paint(g);

        //戦闘画面(戦闘準備中に画面を暗くするため)
        if (Program.BattleScene || Program.BattleDrawing) mBattle.Paint(g);

        //リザルト画面
        if (Program.ResultScene) mResult.Paint(g);
        //------------------------------

        //ウィンドウサイズに合わせて表示するサイズを変更
        float ExWin = Math.Min(ClientSize.Width / (float)WIDTH, ClientSize.Height / (float)HEIGHT); //新しいゲーム画面の大きさの倍率
        // Example: a 450 by 600 window gives a factor of min(0.5, 1) = 0.5, so the image is drawn
        // at 450 by 300 at (0, 150), with equal bands above and below.
        e.Graphics.DrawImage(mScreen, ClientSize.Width / 2 - (WIDTH * ExWin) / 2, ClientSize.Height / 2 - (HEIGHT * ExWin) / 2, WIDTH * ExWin, HEIGHT * ExWin);
        //前半 : X か Yか小さい方を0と見て、隙間を設ける
        //後半 : 縮尺固定となる方にあわせてスクリーンサイズを自動計算
        g.Dispose();

    }

    protected override void OnSizeChanged(EventArgs e)
    {
        //ウィンドウの大きさを変更したら再描画
        this.Invalidate();
    }

    //キーをされている間動く処理
    public void onTimer()
    {
        // Only one scene takes input per tick, and the title comes first.
        if (Program.TitleScene) { mTitle.KeyDown(); }                           //タイトル画面
        else if (Program.MapScene || Program.RepetitionMove) { Map.KeyDown(); } //マップ画面
        else if (Program.BattleScene) { mBattle.KeyDown(); }                    //バトル画面
        else if (Program.ResultScene) { mResult.TimerEvent(); }                 //リザルト画面
        
        
        // Held keys advance after the scene has read them, so a scene sees 1 on the first tick
        // after a press.
        for(int i = 0; i < mDownKey.Length; i++)
        {
            if (mDownKey[i] > 0) mDownKey[i]++;
        }

        //画面を再描画
        this.Invalidate();
    }

    //メイン処理
    public static void Main()
    {
        Application.Run(new Program());
    }
}

/// <summary>
/// After a fall the DeathLimit check runs before the increment, so the reset comes on the 11th
/// call, about 0.55 seconds at 50 ms a tick.
/// </summary>
class ProgramTimer
{
    //キャラが倒されてタイトル画面に戻るまでの時間
    public static bool DeathFlag = false;
    public static int DeathLimit = 0;

    //キャラが倒れたらこの処理でタイトル画面に戻る
    public static void Timer_Tick()
    {
        //一定時間(10回)たったら戻る
        if (DeathLimit == 10)
        {
            Program.TitleScene = true;
            Program.MapScene = false;
            Program.BattleScene = false;

            // Refilling HP here stops Program.timer from diverting further ticks to this
            // countdown.
            Chara.Charas[0].mHP = Chara.Charas[0].mMHP;
            StatusBar.Update(Chara.Charas[0].mHP);

            // Battle and result state are torn down only when the fall came through a lost battle,
            // flagged by Damage.
            if (Result.Lose)
            {
                BattleEvent.BattleEND();
                BattleEvent_Management.END = 0;
                ResultEvent.ResultEND();
            }

            // Clearing both lets the next fall start a fresh countdown from 0.
            DeathFlag = false;
            DeathLimit = 0;
        }

        if (DeathFlag == true)
        {
            DeathLimit++;
        }

    }
}
