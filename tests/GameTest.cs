/*
 * Runs the real Program as a player would and puts the game's static state back after each test.
 * The constructor records every assignable static field in the game assembly, and the arrays,
 * lists and game objects those fields reach down to four levels, as undo actions; only then does
 * it create Program. Dispose replays those actions last to first and restores the working
 * directory. Press holds one mDownKey slot for a single Tick, which runs onTimer and paints. Step
 * and WalkEnd wait for walking and scrolling to finish, and Roll fixes dice results. Tests run one
 * at a time because they share this static state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

//本物の Program を作り、キー入力とタイマーを Program と同じように流す。
//ゲームの状態は static なので、テストの前に覚えておいて後で元に戻す。
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// These are slots of Program.mDownKey; Enter, Up and Down have the same values as DIK_KEYS.
    /// </summary>
    protected const int Enter = 0, Up = 1, Left = 2, Down = 3, Right = 4, Space = 5, Shift = 6;
    internal readonly Program game;
    /// <summary>
    /// The actions are added outer first, so running them in reverse restores inner contents before
    /// the field that holds them.
    /// </summary>
    readonly List<Action> undo = new List<Action>();
    readonly string folder = Directory.GetCurrentDirectory();

    protected GameTest()
    {
        // The game reads its data files by relative name, so they must resolve from the folder the
        // tests were built into.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        foreach (Type t in typeof(Program).Assembly.GetTypes())
        {
            // Reading a static field of an open generic type throws, so those types are skipped.
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Constants and readonly fields are not reassigned here, so they get no undo
                // action.
                if (f.IsLiteral || f.IsInitOnly) continue;
                object v = f.GetValue(null);
                // Each foreach iteration has its own f and v, so each lambda restores its own
                // field.
                undo.Add(() => f.SetValue(null, v));
                Keep(v, 4);
            }
        }
        // Program is created after the snapshot, so static changes made by its constructor are
        // undone as well.
        game = new Program();
    }

    //オブジェクトの中身(ゲームのクラス・配列・リスト)も覚えておく
    void Keep(object o, int depth)
    {
        // The depth limit also stops endless recursion when objects refer to each other.
        if (o == null || depth == 0) return;
        if (o is Array a && a.Rank == 1)
        {
            // Clone is shallow; copying back into the same array lets code that still holds that
            // array see the restored elements.
            Array copy = (Array)a.Clone();
            undo.Add(() => Array.Copy(copy, a, copy.Length));
            foreach (object e in copy) Keep(e, depth - 1);
        }
        else if (o is IList l && !(o is Array))
        {
            ArrayList copy = new ArrayList(l);
            // The same list instance is cleared and refilled rather than replaced.
            undo.Add(() => { l.Clear(); foreach (object e in copy) l.Add(e); });
            foreach (object e in copy) Keep(e, depth - 1);
        }
        else if (o.GetType().Assembly == typeof(Program).Assembly)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object v = f.GetValue(o);
                undo.Add(() => f.SetValue(o, v));
                Keep(v, depth - 1);
            }
        }
    }

    public void Dispose()
    {
        for (int i = undo.Count - 1; i >= 0; i--) undo[i]();
        game.Dispose();
        Directory.SetCurrentDirectory(folder);
    }

    internal static CharaGenerate Hero => Chara.Charas[0];

    //タイマー1回分 (onTimer のあと Invalidate された画面を描く)
    protected void Tick(int n = 1)
    {
        for (int i = 0; i < n; i++)
        {
            // Paint runs after onTimer because the game draws the screen that onTimer invalidated;
            // the bitmap is thrown away.
            game.onTimer();
            Paint().Dispose();
        }
    }

    //Program.timer (HP が 0 のときの処理も含む)
    protected void Timer(int n = 1)
    {
        // Unlike Tick, this calls the private timer handler itself, which includes the zero-HP
        // return to the title.
        for (int i = 0; i < n; i++)
            typeof(Program).GetMethod("timer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, new object[] { null, EventArgs.Empty });
    }

    //押した最初のタイマーで 1、離すと 0 (OnKeyDown / OnKeyUp と同じ)
    protected void Press(int key)
    {
        // The key reads 1 for exactly one timer pass, just as a real key press does.
        Program.mDownKey[key] = 1;
        Tick();
        Program.mDownKey[key] = 0;
    }

    //一マス歩き終わるまで
    protected void Step(int key, int times = 1)
    {
        for (int n = 0; n < times; n++)
        {
            Press(key);
            WalkEnd();
        }
    }

    //歩き(画面の動き)が終わるまで
    protected void WalkEnd()
    {
        // The 40-tick limit keeps a stuck walk from hanging the test.
        for (int i = 0; i < 40 && (Map.CharaWalk || Map.Scroll); i++) Tick();
    }

    //ウィンドウの大きさで OnPaint を呼ぶ
    protected Bitmap Paint()
    {
        Bitmap bm = new Bitmap(game.ClientSize.Width, game.ClientSize.Height);
        using (Graphics g = Graphics.FromImage(bm))
        {
            // OnPaint is protected, so it is called by reflection with the whole client area as
            // the clip rectangle. The caller owns the bitmap that is returned.
            typeof(Program).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(game, new object[] { new PaintEventArgs(g, new Rectangle(Point.Empty, game.ClientSize)) });
        }
        return bm;
    }

    //二枚の絵の r の中が同じか
    protected static bool Same(Bitmap a, Bitmap b, Rectangle r)
    {
        // The rectangle must lie inside both bitmaps, or GetPixel throws.
        for (int x = r.Left; x < r.Right; x++)
            for (int y = r.Top; y < r.Bottom; y++)
                if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
        return true;
    }

    //戦闘を始める (count 体の敵)
    protected void StartBattle(int count)
    {
        Press(Enter);
        // The roll returns count - 1, so the battle gets count enemies; for example,
        // StartBattle(2) rolls 1.
        MapEvent.r = new Roll(count - 1);
        MapEvent.BattleStart();
        Paint();
    }

    //敵のターンが終わるまで
    protected void EnemyTurn()
    {
        // The loop stops when the player's turn comes back, or after 200 ticks.
        for (int i = 0; i < 200 && !Battle.PlayerTurn; i++) Tick();
    }
}

//乱数の代わりに決まった目を出す
class Roll : Random
{
    readonly int value;
    public Roll(int value) { this.value = value; }
    /// <summary>
    /// Only the two-argument Next is replaced, and it returns the stored value even if that value
    /// is outside the requested range.
    /// </summary>
    public override int Next(int minValue, int maxValue) { return value; }
}
