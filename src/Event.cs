/*
 * Runs the timed battle animations and the turn flow. BattleEvents is called once per KeyDown and
 * keeps one counter per effect; each counter fires its BattleEvent action at a threshold and then
 * restarts. Setting Battle.EndTurn freezes all of them except the closing countdown. KeyAction
 * starts a round by resetting EnemyFlashNumber and priming the counters, and the end of the player
 * flash hands the turn back.
 */
using System;
using System.Linq;

class BattleEvent_Management
{
    //%バトルの▶点滅%
    public static int MarkAnime_Count = 0;

    //敵の攻撃--
    public static int EnemyAttack_Count = 0;//%敵の攻撃_カウント%
    public static int EnemyAttack_MoveCount = 0;//%敵の攻撃_移動_カウント%
    //敵の攻撃--

    //敵のダメージを少し遅らせる
    public static int EnemyFlash_Count = 0;//%敵のダメージを遅らせる%

    //自分の攻撃の判定
    public static int PlayerAttack_MoveCount = 0;//%自分の攻撃%

    public static int PlayerFlash_Count = 0;//%プレイヤーのダメージを遅らせる%

    public static int END = 0;//バトル終了時からタイトル終了時
    //%バトルの▶点滅%



    public static void BattleEvents()
    {
        //%バトルの▶点滅%
        if (BattleEvent.MarkAnime_Flashing && !Battle.EndTurn)
        {
            // The counter resets to 0 and is then incremented to 1. After the first blink on the
            // eighth call, the mark toggles every seventh call.
            if (MarkAnime_Count == 7)
            {
                BattleEvent.MarkFlash();
                MarkAnime_Count = 0;
            }
            MarkAnime_Count++;
        }//%バトルの▶点滅%

        if (!Battle.PlayerTurn && !Battle.EndTurn)
        {
            // The enemy acts once every 28 calls while it is not the player's turn.
            if (EnemyAttack_Count == 28)//敵の攻撃%
            {
                BattleEvent.EnemyAttack_Attack();
                EnemyAttack_Count = 0;
            }
            EnemyAttack_Count++;
        }

        if (BattleEvent.EnemyAttackAnime && !Battle.EndTurn)
        {
            if (EnemyAttack_MoveCount == 2)//敵の攻撃_移動%
            {
                BattleEvent.EnemyAttack_Move();
                EnemyAttack_MoveCount = 0;
            }
            EnemyAttack_MoveCount++;
        }


        //攻撃
        if (Battle.PlayerAttack && !Battle.EndTurn)
        {
            if (PlayerAttack_MoveCount == 2)//%自分の攻撃%
            {
                BattleEvent.PlayerAttack_Move();
                PlayerAttack_MoveCount = 0;
            }
            PlayerAttack_MoveCount++;
        }

        //敵が点滅
        if (BattleEvent.EnemyFlashNumber <= 2 && !Battle.EndTurn)
        {
            // Runs while EnemyFlashNumber is 0 to 2; its idle value of 3 stops it. KeyAction sets
            // the counter to -1, so the first flash comes on the fourth call.
            if (EnemyFlash_Count == 2)//%敵のダメージを遅らせる%
            {
                BattleEvent.EnemyFlash_Flash();
                EnemyFlash_Count = 0;
            }
            EnemyFlash_Count++;
        }

        //プレイヤーが点滅
        if (BattleEvent.PlayerFlashNumber < 2 && !Battle.EndTurn)
        {
            if (PlayerFlash_Count == 2)//プレイヤーのダメージを遅らせる%
            {
                BattleEvent.PlayerFlash_Flash();
                PlayerFlash_Count = 0;
            }
            PlayerFlash_Count++;
        }


        // The first call turns the result screen on. END then counts up, and BattleEND runs on the
        // 31st call, which clears ReturnTitle and ends this block.
        if (BattleEvent.ReturnTitle)//このif文はBattleEvent.ReturnTitleがtrueからカウントされる
        {
            if (END == 0)
            {
                Program.ResultScene = true;
            }//リザルトをONにする
            if (END == 30)
            {
                BattleEvent.BattleEND();
                END = 0;
            }//バトル終了
            else
            {
                END++;
            }
        }
    }
}

class BattleEvent
{
    //敵設定
    public static Random r = new Random();
    //%バトルの▶点滅%
    public static bool MarkAnime_Flashing = true;
    public static string MarkAnime_Mark = "▶";
    public static bool PlayerAttackAnime = false;
    public static bool PlayerFlashAnime = false;
    public static bool EnemyAttackAnime = false;
    public static bool EnemyFlashAnime = false;
    public static bool ReturnTitle = false;
    public static bool death = false;

    public static int EnemyFlashNumber = 3;
    public static int PlayerFlashNumber = 3;


    public static void MarkFlash()
    {
        if (MarkAnime_Mark == "▶") MarkAnime_Mark = "";
        else MarkAnime_Mark = "▶";

        if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice) MessageLog.mMark = MarkAnime_Mark;
        else if (MessageLog.mSkillChoice && !MessageLog.mEnemyChoice) MessageLog.mMark_SkillChoice = MarkAnime_Mark;
        else if (MessageLog.mEnemyChoice) MessageLog.mMark_EnemyChoice = MarkAnime_Mark;//%バトルの▶点滅%
    }

    //敵の攻撃++++
    public static void EnemyAttack_Attack()
    {
        // The attacker is the enemy at KeyAction.EnemyArrayNumber, which damageEnemy sets to the
        // chosen target. If that enemy is dead, the turn returns to the player at once.
        if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP > 0)
        {
            EnemyAttack_AttackProgram();
        }
        else
        {
            Battle.PlayerTurn = true;
            MarkAnime_Flashing = true;
        }

        if (Chara.Charas[0].mHP == 0)
        {
            // EndTurn stops every timed effect in BattleEvents.
            Battle.EndTurn = true;
        }
    }

    public static void EnemyAttack_AttackProgram()
    {
        int Damage;
        if (!Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion)
        {
            EnemyAttack_Move();
            // Next(-3, 5) yields -3 to 4, so half the rolls miss for 0 damage. A roll of 3 with
            // mAtk 10 deals 13.
            Damage = r.Next(-3, 5);
            if (Damage > 0) Damage += Battle.mEnemy[KeyAction.EnemyArrayNumber].mAtk;
            else Damage = 0;
        }
        else
        {
            Program.ExplosionMP.PlayMP();
            // A charged enemy skips the lunge and hits for a fixed 500. The flag is cleared so the
            // charge is spent only once.
            Damage = 500;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion = false;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = true;
        }
        Chara.Charas[0].Damage(Damage);
    }



    //+左に行って戻る
    public static void EnemyAttack_Move()
    {
        // Each call flips between stepping the enemy 80 px left and 30 px down and stepping it
        // back. Setting EnemyAttackAnime makes BattleEvents call again two calls later to return
        // it.
        if (!EnemyAttackAnime && !Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion)
        {
            Battle.mEnemy[KeyAction.EnemyArrayNumber].X -= 80;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Y += 30;
            EnemyAttackAnime = true;
        }
        else if (EnemyAttackAnime)
        {
            Battle.mEnemy[KeyAction.EnemyArrayNumber].X += 80;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Y -= 30;
            EnemyAttackAnime = false;
        }
    }//敵の攻撃----


    public static void PlayerAttack_Move()//%自分の攻撃%
    {
        if (!PlayerAttackAnime)
        {
            Chara.Charas[0].mBattleX += 80;
            Chara.Charas[0].mBattleY -= 30;

            PlayerAttackAnime = true;
        }
        else if (PlayerAttackAnime)
        {
            Chara.Charas[0].mBattleX -= 80;
            Chara.Charas[0].mBattleY += 30;

            Battle.PlayerAttack = false;
            PlayerAttackAnime = false;
        }
    }

    //敵のフラッシュ
    public static void EnemyFlash_Flash()//%敵のダメージを遅らせる%
    {
        int Flash;
        // Stage 2 only continues while death is set, so a surviving enemy stops flashing there and
        // a dead one gets one more step.
        if (EnemyFlashNumber < 2 || death)
        {
            if (EnemyFlashAnime)
            {
                EnemyFlashAnime = false;
                Flash = 1;
            }
            else
            {
                EnemyFlashAnime = true;
                Flash = 0;
            }

            if (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
            {
                for (int i = 0; i < KeyAction.DamageEnemyArrayNumber.Count; i++)
                {
                    int idx = KeyAction.DamageEnemyArrayNumber[i];
                    // In an all-target attack, only dead enemies keep flashing once stage 2 is
                    // reached.
                    if (EnemyFlashNumber < 2 || Battle.mEnemy[idx].mHP == 0)
                    {
                        Battle.mEnemy[idx].Image_S = Flash;
                        if (EnemyFlashNumber == 2)
                        {
                            Battle.mHPBar[idx + 1].Image_S = Flash;
                        }

                        //死んだとき
                        if (Battle.mEnemy[idx].mHP == 0)
                        {
                            death = true;
                        }
                    }
                }
            }
            else
            {
                Battle.mEnemy[KeyAction.EnemyArrayNumber].Image_S = Flash;
                if (EnemyFlashNumber == 2)
                {
                    Battle.mHPBar[KeyAction.EnemyArrayNumber + 1].Image_S = Flash;
                }

                //死んだとき
                if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP == 0)
                {
                    death = true;
                }
            }

            //ダメージをうけてないとき
            if (Flash == 1 || (death && EnemyFlashNumber == 2))
            {
                EnemyFlashNumber++;
            }

            //点滅カウント終了
            if (death && EnemyFlashNumber == 3)
            {
                Program.DeathMP.PlayMP();
                EnemyFlashAnime = false;
                death = false;
            }
        }

    }

    //プレイヤーのフラッシュ
    public static void PlayerFlash_Flash()
    {
        // Runs two hide-and-show cycles of the player sprite. On the second restore, the player
        // gets the turn back, the attacker's explosion overlay is removed and the cursor blinks
        // again.
        if (!PlayerFlashAnime && PlayerFlashNumber < 2)
        {
            Chara.Charas[0].mBattle_S = 0;
            PlayerFlashAnime = true;
        }
        else if (PlayerFlashAnime && PlayerFlashNumber < 2)
        {
            Chara.Charas[0].mBattle_S = 1;

            PlayerFlashAnime = false;
            PlayerFlashNumber++;
            if (PlayerFlashNumber == 2)
            {
                Battle.PlayerTurn = true;
                Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = false;
                MarkAnime_Flashing = true;
            }
        }
    }

    public static void BattleEND()//%バトル終了%
    {
        Program.BattleMP.StopMP();
        Battle.EndTurn = false;
        Program.BattleScene = false;
        Program.BattleDrawing = true;
        ReturnTitle = false;
    }

}
