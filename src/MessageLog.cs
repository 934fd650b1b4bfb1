/*
 * Draws the battle command window and a log window listing the living enemies. When the static
 * choice flags are set, it also draws a skill list window and a target marker. All positions are
 * fixed pixel coordinates, and the living-enemy list is rebuilt on every draw from Battle.mEnemy.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

class MessageLog : IDraw
{
    #region Comand
    public static bool mSkillChoice = false;
    public static bool mEnemyChoice = false;

    public static bool mAttack = true;
    public static bool mSkill = false;
    public static bool mDefense = false;
    public static bool mEscape = false;
    public int mSkillIdx = 0;
    public int mEnemyIdx = 0;
    public List<int> enemyidx = new List<int>();
    public static int mMark_Y = 393;
    public int mMark_SkillChoice_Y = 293;
    public int mMark_EnemyChoice_Y = 393;
    public static string mMark = "▶";
    public static string mMark_SkillChoice = "▶";
    public static string mMark_EnemyChoice = "▶";
    

    /// <summary>
    /// Each label starts with a full-width space, leaving room for the ▶ mark drawn at the same x.
    /// </summary>
    private static string[] sCommand =
    {
        "　通常攻撃",
        "　スキル",
        "　防御",
        "　逃げる"
    };

    private SolidBrush sb = new SolidBrush(Color.Black);
    private SolidBrush sbWhite = new SolidBrush(Color.White);
    private Pen p = new Pen(Color.White,4);
    private Font[] f = {
        new Font("Yu Gothic UI",14),
        new Font("Yu Gothic UI",18)
    };

    public MessageLog()
    {
        p.LineJoin = LineJoin.Round; //角を丸くする;
    }

    /// <summary>
    /// Black fill with a white border inset 5 pixels; the pen's width and round joins are set in
    /// the constructor.
    /// </summary>
    private void drawWindow(Graphics g, int x, int y, int width, int height)
    {
        g.FillRectangle(sb, x, y, width, height);
        g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);
    }

    /// <summary>
    /// Lines step 30 pixels down from y + 10, indented 20 pixels.
    /// </summary>
    private void drawWindow(Graphics g, int x, int y, int width, int height, string[] cmd)
    {
        drawWindow(g, x, y, width, height);

        for (int i = 0; i < cmd.Length; ++i)
        {
            g.DrawString(cmd[i], f[1], this.sbWhite, x + 20, y + 10 + i * 30);
        }
    }

    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            drawWindow(g, 50, 380, 205, 200, MessageLog.sCommand);      //コマンド
            drawWindow(g, 260, 380, 590, 200);                          //バトルログ

            g.DrawString(MessageLog.mMark, f[0], sbWhite, 70, MessageLog.mMark_Y);

            // Emptied and refilled on each draw so the names shown follow current enemy HP.
            for (int j = enemyidx.Count - 1; j >= 0; j--)
            {
                enemyidx.Remove(enemyidx[j]);
            }

            //生きてる敵
            for (int i = 0; i < Battle.mEnemy.Length; i++)
            {
                if (Battle.mEnemy[i].mHP > 0)
                {
                    enemyidx.Add(i);
                }
            }


            //生きてる敵名称＆Lv等の表示変え
            for (int j = 0; j < enemyidx.Count; j++)
            {
                // Rows are packed by position in enemyidx, not by enemy index: with enemies 0 and
                // 2 alive, they appear at y 390 and 420.
                g.DrawString(Battle.mEnemy[enemyidx[j]].mName, f[1], sbWhite, 320, j * 30 + 390);
                g.DrawString("Lv." + Battle.mEnemy[enemyidx[j]].mLV, f[1], sbWhite, 520, j * 30 + 390);
            }

            //枠開いた時ののスキルリストとか
            if (mSkillChoice && !mEnemyChoice)
            {
                // The skill window appears only while no enemy is being chosen.
                drawWindow(g, 220, 280, 420, 210);
                g.DrawString(mMark_SkillChoice, f[0], sbWhite, 240, mMark_SkillChoice_Y);

                for (int i = 0; i < SkillList.SkillNumberList.Length; ++i)
                {
                    g.DrawString("　" + SkillList.SkillNumberList[i].Name, f[1], sbWhite, 240, i * 30 + 290);
                    if (SkillList.SkillNumberList[i].All)
                    {
                        g.DrawString("（全）", f[0], sbWhite, 490, i * 30 + 295);
                    }
                    else
                    {
                        g.DrawString("（単）", f[0], sbWhite, 490, i * 30 + 295);
                    }

                    // Shows the skill's PullMP over the leader's current MP, right-aligned to x
                    // 620 by subtracting its measured width.
                    string mp = string.Concat(SkillList.SkillNumberList[i].PullMP, "/", Chara.Charas[0].mMP);
                    SizeF mpwidth = g.MeasureString(mp, f[0]);
                    g.DrawString(mp, f[0], sbWhite, 620 - mpwidth.Width, i * 30 + 295);
                }
                // The cancel entry sits one row below the last skill.
                g.DrawString("　やめる", f[1], sbWhite, 240, SkillList.SkillNumberList.Length * 30 + 290);
            }

            if (mEnemyChoice)
            {
                g.DrawString(mMark_EnemyChoice, f[0], sbWhite, 290, mMark_EnemyChoice_Y);
            }
        }
    }
    #endregion
}
