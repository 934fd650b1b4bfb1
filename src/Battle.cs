/*
 * Holds the shared battle state and handles one round of battle input. KeyDown first advances the
 * timed animations in BattleEvent_Management. Then, only on the player's turn and while no result
 * is set, it routes Enter, Up and Down to KeyAction, each with a sound. Its static flags and its
 * enemy and HP bar arrays are read and written by the event, key and character code. Paint draws
 * the registered items in list order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

class Battle
{
    public static MessageLog mMessageLog = new MessageLog();
    public static Character[] mEnemy;
    /// <summary>
    /// Slot 0 holds the player's bar and slots 1 onward hold the enemies' bars, so enemy i uses
    /// index i + 1.
    /// </summary>
    public static HPBar[] mHPBar;
    public static List<IDraw> mBattleDraw = new List<IDraw>();
    private Title mTitle = new Title();
    private BackImage mBackImage = new BackImage();
    public static bool PlayerTurn = true;
    public static bool EndTurn = false;
    public static bool PlayerAttack = false;

    private KeyAction mKeyAction = new KeyAction();
    private Action mAct_Enter, mAct_Up, mAct_Down;

    Random r = new Random();
    public Battle()
    {
        mAct_Enter = mKeyAction.EnterAct;
        mAct_Up = mKeyAction.UpAct;
        mAct_Down = mKeyAction.DownAct;

        mBattleDraw.Add(mBackImage);
        mBattleDraw.Add(Chara.Charas[0]);
        mBattleDraw.Add(mMessageLog);
    }

    public void KeyDown()
    {
        BattleEvent_Management.BattleEvents();
        if (Program.BattleScene && !Result.Escape && !Result.Win && !Result.Lose)
        {
            if(PlayerTurn)
            {
                if (Program.mDownKey[(int)DIK_KEYS.RETURN] == 1)
                {
                    Program.WindowOpenMP.PlayMP();
                    mAct_Enter();
                }
                if (Program.mDownKey[(int)DIK_KEYS.UP] == 1)
                {
                    Program.WindowMoveMP.PlayMP();
                    mAct_Up();
                    BattleEvent_Management.MarkAnime_Count = 0;
                }
                if (Program.mDownKey[(int)DIK_KEYS.DOWN] == 1)
                {
                    Program.WindowMoveMP.PlayMP();
                    mAct_Down();
                    BattleEvent_Management.MarkAnime_Count = 0;
                }
            }
        }
    }

    public void Paint(Graphics g)
    {
        foreach (IDraw i in mBattleDraw) i.draw(g);
    }
}
