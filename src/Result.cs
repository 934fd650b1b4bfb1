/*
 * Runs the result screen as a sequence of static flags. BeforeResult holds while a translucent
 * curtain slides in and opens, AfterResult while experience is counted into every character, and
 * Finish once counting ends. TimerEvent advances the sequence once per tick, and the IDraw classes
 * read the same fields to paint it. ResultEND closes the screen, going to the map after a win or
 * escape and to the title otherwise, and resets battle, curtain and log state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

/***** リザルト画面 *****/
class Result
{
    /// <summary>
    /// The list is static, so every Result instance adds to it. The add order is the paint order:
    /// the outcome word lies under the curtain and the win texts over it.
    /// </summary>
    public static List<IDraw> mResultDraw = new List<IDraw>();

    BeforeResult_Word mBeforeResult_Word = new BeforeResult_Word();
    AfterResult_Word  mAfterResult_Word  = new AfterResult_Word();
    Result_Curtain    mResult_Curtain    = new Result_Curtain();
    Result_Exp        mResult_Exp        = new Result_Exp();

    //勝負後の判定
    public static bool BeforeResult = true;
    public static bool AfterResult = false;

    //Expが加算された時の判定
    public static bool Finish = false;

    public static bool Win = false;
    public static bool Lose = false;
    public static bool Escape = false;

    int WaitCount = 0; //ボタン連打防止

    public Result() {
        mResultDraw.Add(mBeforeResult_Word);
        mResultDraw.Add(mResult_Curtain);
        mResultDraw.Add(mAfterResult_Word);
        mResultDraw.Add(mResult_Exp);
    }

    public void TimerEvent()
    {
        //途中で中断された場合の処理と最後が終わった場合の処理
        if (Program.mDownKey[(int)DIK_KEYS.RETURN] == 1 && !Program.BattleScene && Finish || Lose)
        {
            //リザルト画面を終わる処理
            ResultEvent.ResultEND();
            Result_Curtain.CurtainX = 0; //初期化
            WaitCount = 0; //初期化

            //逃走したとき
            if(Escape)Program.BattleEscapeVoiceMP.PlayMP();
            return;
        }

        //リザルト画面の後の勝敗表示とEXPが加算された時の処理
        if (AfterResult) ResultEvent.CharaExpUp();

        // リザルト画面が開かれた時の処理
        if (WaitCount >= 30 && BeforeResult) //ボタン連打防止で一定時間たった後に開く
        {
            // After 30 ticks (1.5 seconds) the curtain slides in 150 pixels a tick: 0, 150 and so
            // on reach exactly 900 in 6 ticks, as the equality test needs. It then opens 50 a tick
            // as CurtainY falls from 400 to exactly 100.
            if (Result_Curtain.CurtainX < Program.WIDTH) //Xの位置が最後までの位置を超えるまで加速
            {
                Result_Curtain.CurtainX += 150;
            }
            else if (Result_Curtain.CurtainX == Program.WIDTH && Result_Curtain.CurtainY > 100) //Xの位置が最後まで行ったら開く(?)
            {
                Result_Curtain.CurtainY -= 50;
            }
            else if(Result_Curtain.CurtainY == 100 && BeforeResult) //開き終ったら
            {
                Program.BattleWinVoiceMP.PlayMP();

                BeforeResult = false;
                AfterResult = true;
            }
        }

        //リザルト画面が開いている時にスペースを押されたらすぐに開ききる処理
        if (Program.mDownKey[(int)DIK_KEYS.RETURN] == 1)
        {
            // A fresh Return press during the opening jumps to the open state; during counting it
            // pays out the rest of the experience at once.
            if (BeforeResult)
            {
                Result_Curtain.CurtainX = Program.WIDTH;
                Result_Curtain.CurtainY = 100;

                Program.BattleWinVoiceMP.PlayMP();

                BeforeResult = false;
                AfterResult = true;
            }
            else if (!Finish && AfterResult)
            {
                ResultEvent.CharaExpUp_Skip();
            }
        }

        // The 30-tick delay counts from the start of each result screen, because WaitCount is
        // cleared only when the screen closes.
        WaitCount++; //ボタン連打防止
    }

    public void Paint(Graphics g)
    {
        foreach(IDraw drawevent in mResultDraw)
        {
            drawevent.draw(g);
        }
    }
}

/// <summary>
/// GetExp is what the battle awards and SetExp how much has been paid out so far; ResultEND puts
/// both back to 0.
/// </summary>
class ResultEvent
{
    // 経験値
    // プレイヤーの経験値と得る予定の経験値
    public static int GetExp = 0;
    public static int SetExp = 0;

    /// <summary>
    /// Pays one point per tick to every character, checking for a level-up each time, so an award
    /// of 50 takes 2.5 seconds. Finish is set on the first tick after SetExp catches up, which lets
    /// the next fresh Return press close the screen.
    /// </summary>
    public static void CharaExpUp()
    {
        if (Result.AfterResult && SetExp < GetExp)
        {
            //キャラの数分だけ処理を回す
            for (int i = 0; i < Chara.Charas.Length; i++)
            {
                Chara.Charas[i].mExp += 1; //経験値加算

                //経験値がレベルの必要値になったら、
                if (Chara.Charas[i].mExp >= LvExpList.NeedExp[Chara.Charas[i].mLv])
                {
                    // The surplus stays as progress toward the new level, and LvUP reloads the
                    // stats.
                    Chara.Charas[i].mExp -= LvExpList.NeedExp[Chara.Charas[i].mLv];
                    Chara.Charas[i].mLv++;
                    Chara.Charas[i].LvUP();
                }
            }
            SetExp++;
        }
        //すでに増えてる場合
        else Result.Finish = true;
    }

    /// <summary>
    /// Adds the whole remainder and loops because several levels can be crossed. Level 1 with 0
    /// experience plus 350 gives 250 at level 2, then 50 at level 3, where 400 is needed.
    /// CharaExpUp sets Finish on the next tick.
    /// </summary>
    public static void CharaExpUp_Skip()
    {
        for (int i = 0; i < Chara.Charas.Length; i ++)
        {
            Chara.Charas[i].mExp += GetExp - SetExp;

            while(Chara.Charas[i].mExp >= LvExpList.NeedExp[Chara.Charas[i].mLv])
            {
                Chara.Charas[i].mExp -= LvExpList.NeedExp[Chara.Charas[i].mLv];
                Chara.Charas[i].mLv++;
                Chara.Charas[i].LvUP();
            }
        }

        SetExp = GetExp;
    }

    public static void ResultEND()
    {
        Program.ResultScene = false;
        Program.BattleDrawing = false;

        //どっちの終わり方したかによって次の戻る場所を変える
        if (Result.Win || Result.Escape)
        {
            // A win or escape resumes the current map's music on a loop; any other ending goes to
            // the title.
            Program.MapMP[Map.MapIdx].RoopPlayMP();
            Program.MapScene = true;

            Result.Win = false;
            Result.Escape = false; //初期化

            StatusBar.Update(Chara.Charas[0].mHP);
        }
        else
        {
            Program.TitleScene = true;
            Result.Lose = false; //初期化
        }

        Chara.Charas[0].mMP = Chara.Charas[0].mMMP; //プレイヤーMPをMAXに

        //敵の体力・マナを最大値に変更
        for (int i = 0; i < Battle.mEnemy.Length; i++)
        {
            Battle.mEnemy[i].mHP = Battle.mEnemy[i].mMHP;
            // Enemies start the next battle with full HP and empty MP. Their bars sit at index i +
            // 1 because index 0 is the player's.
            Battle.mEnemy[i].mMP = 0;

            Battle.mEnemy[i].mExplosion = false;

            Battle.mHPBar[i + 1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);
        }

        // Keeps the first two draw entries and removes the enemies and bars after them, so the
        // list must hold at least that many more. With one enemy and two bars, three entries go
        // from index 2.
        Battle.mBattleDraw.RemoveRange(2, Battle.mEnemy.Length + Battle.mHPBar.Length); //余分な要素を抜く
        Result.BeforeResult = true;
        Result.AfterResult = false;
        Result.Finish = false;
        Result_Curtain.CurtainX = 0; //元に戻しておく
        // The curtain returns to its closed height, 400, where the opening animation starts.
        Result_Curtain.CurtainY = Program.HEIGHT - 200;
        GetExp = 0;
        SetExp = 0;

        //バトル画面のメッセージログを元に戻す処理
        MessageLog.mAttack = true;
        MessageLog.mDefense = false;
        MessageLog.mEscape = false;
        MessageLog.mMark_Y = 393;
    }
}

/* リザルト画面のカーテン */
class Result_Curtain : IDraw
{
    public static int CurtainX = 0;
    public static int CurtainY = Program.HEIGHT - 200;

    /// <summary>
    /// Alpha 200 leaves the dark grey curtain partly see-through over the battle painted beneath
    /// it.
    /// </summary>
    public SolidBrush CurtainSB = new SolidBrush(Color.FromArgb(200, 50, 50, 50));

    public void draw(Graphics g)
    {
        // The left edge is CurtainX - WIDTH, so the curtain starts off screen and slides in. Its
        // height, HEIGHT - CurtainY, is centred vertically: 200 tall at y 200 when closed, 500
        // tall at y 50 when open.
        g.FillRectangle(CurtainSB, Program.WIDTH * -1 + CurtainX, Program.HEIGHT / 2 - (Program.HEIGHT - CurtainY) / 2, Program.WIDTH, Program.HEIGHT - CurtainY);
    }
}

/* カーテンが開いた後のWin or Loseの表示 */
class AfterResult_Word : IDraw
{
    SolidBrush sbWhite = new SolidBrush(Color.White);
    SolidBrush sbSkyBlue = new SolidBrush(Color.FromArgb(255, 190, 190, 255));
    Font[] f = { new Font("Yu Gothic UI", 36),
                 new Font("Yu Gothic UI", 64),
                 new Font("Yu Gothic UI", 12),
                 new Font("Yu Gothic UI", 8 ),
                 new Font("Yu Gothic UI", 16)
               };

    public void draw(Graphics g)
    {
        // Shown only after a win once the curtain is open; each line is centred by subtracting
        // half its measured width from the screen's middle.
        if (Result.AfterResult && Result.Win)
        {
            string winstr = "Win!";
            string winstr2 = "～あなたは勝ちました！～";
            string backstr = "マップに戻るにはEnterを押してください（強制帰還まであと3秒）";
            string expstr = "獲得Exp" + ResultEvent.GetExp;

            SizeF size1 = g.MeasureString(winstr  ,f[1]);
            SizeF size2 = g.MeasureString(winstr2 ,f[0]);
            SizeF size3 = g.MeasureString(backstr ,f[2]);

            g.DrawString(winstr, f[1], sbSkyBlue, Program.WIDTH / 2 - size1.Width / 2, 50);
            g.DrawString(winstr2, f[0], sbSkyBlue, Program.WIDTH / 2 - size2.Width / 2, 150);

            g.DrawString(backstr, f[2], sbWhite, Program.WIDTH / 2 - size3.Width / 2, 520);
            g.DrawString(expstr, f[4], sbWhite, 5, 80);
        }
    }
}

/* リザルト画面での処理 現在のレベル、経験値 */
class Result_Exp : IDraw
{
    SolidBrush sbWhite = new SolidBrush(Color.White);
    SolidBrush sbBlack = new SolidBrush(Color.Black);
    SolidBrush sbBlue = new SolidBrush(Color.FromArgb(255, 100, 100, 255));

    Font[] f = { new Font("Yu Gothic UI", 36),
                 new Font("Yu Gothic UI", 64),
                 new Font("Yu Gothic UI", 12),
                 new Font("Yu Gothic UI", 8 ),
                 new Font("Yu Gothic UI", 16)
               };

    Bitmap[] CharaHead = {  new Bitmap("CharaHead01.png")

    };

    public void draw(Graphics g)
    {
        // Places characters in up to 2 rows of 4, spaced 200 pixels across and 150 down, and
        // returns once the index reaches the party size, so at most 8 appear.
        if(Result.AfterResult && Result.Win)
        {
            for (int _charaIdx = 0, _charaRowCount = 0; _charaRowCount < 2; _charaRowCount++)
            {
                for (int _charaLineCount = 0; _charaLineCount < 4; _charaLineCount++)
                {
                    if (_charaIdx == Chara.Charas.Length) return;
                    Console.WriteLine("a = " + _charaIdx);
                    
                    string n = Chara.Charas[_charaIdx].mName;
                    // The experience still missing for the next level, from the same table
                    // CharaExpUp uses.
                    long LvDiff = LvExpList.NeedExp[Chara.Charas[_charaIdx].mLv] - Chara.Charas[_charaIdx].mExp;

                    SizeF[] size = { g.MeasureString(n, f[4]) };

                    g.DrawImage(CharaHead[0], 50 + 200 * _charaLineCount, 250 + 150 * _charaRowCount);
                    g.DrawString(n                                                     , f[4], sbWhite, 185 - size[0].Width / 2 + 200 * _charaLineCount, 245 + 150 * _charaRowCount); //キャラ名
                    g.DrawString("Lv: " + Chara.Charas[_charaIdx].mLv.ToString()       , f[2], sbWhite, 120 + 200 * _charaLineCount, 273 + 150 * _charaRowCount); //レベル
                    g.DrawString("次のレベルまであと: "                                , f[3], sbWhite, 120 + 200 * _charaLineCount, 290 + 150 * _charaRowCount); //経験値
                    g.DrawString(LvDiff.ToString()                                     , f[2], sbWhite, 120 + 200 * _charaLineCount, 300 + 150 * _charaRowCount); //足りない経験値
                    g.FillRectangle(          sbBlack                                  , 120 + 200 * _charaLineCount, 320 + 150 * _charaRowCount, 130                , 10);
                    // The 130-pixel bar fills in proportion to progress, so 50 of 200 experience
                    // fills 32.5 pixels.
                    g.FillRectangle(          sbBlue                                   , 120 + 200 * _charaLineCount, 320 + 150 * _charaRowCount, (130f / LvExpList.NeedExp[Chara.Charas[_charaIdx].mLv]) * Chara.Charas[_charaIdx].mExp, 10);

                    _charaIdx++;
                }
            }
        }
    }
}

class BeforeResult_Word : IDraw
{
    SolidBrush sbBlack = new SolidBrush(Color.Black);

    Font[] f = { new Font("Yu Gothic UI", 36),
                 new Font("Yu Gothic UI", 64)
               };

    public void draw(Graphics g)
    {
        // Shows only the first outcome flag that is set. Drawing it also stops the battle cursor
        // flashing and sets its mark, so this draw call changes battle state.
        if (Result.BeforeResult)
        {
            if (Result.Win)
            {
                g.DrawString("Win!", f[1], sbBlack, 350, 200);
                BattleEvent.MarkAnime_Flashing = false;
                MessageLog.mMark = "▶";
            }
            else if (Result.Lose)
            {
                g.DrawString("Lose", f[1], sbBlack, 350, 200);
                BattleEvent.MarkAnime_Flashing = false;
                MessageLog.mMark = "▶";
            }
            else if (Result.Escape)
            {
                g.DrawString("あなたは逃げました。", f[0], sbBlack, 120, 50);
                BattleEvent.MarkAnime_Flashing = false;
                MessageLog.mMark = "▶";
            }
        }
    }
}
