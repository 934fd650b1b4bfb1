/*
 * Turns the battle menu keys into actions. Up and Down move a cursor through one of three lists
 * chosen by the MessageLog flags: the main menu, the skill list or the enemy list, with rows 30 px
 * apart. Enter advances that choice. Once a target or an all-target skill is fixed, damageEnemy
 * applies the damage, spends MP and hands the turn to the enemy by resetting the shared flags and
 * counters that BattleEvent_Management runs on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

class KeyAction
{
    /// <summary>
    /// The target of the last attack; BattleEvent also uses it to pick the enemy that attacks back.
    /// </summary>
    public static int EnemyArrayNumber = 0;

    private float mDamage;
    private int mPullMP;
    Random r = new Random();

    /// <summary>
    /// Indices of the enemies hit by the last all-target skill, read by the enemy flash.
    /// </summary>
    public static List<int> DamageEnemyArrayNumber = new List<int>();

    private void damageEnemy()
    {
        // An mSkillIdx of -1 marks a plain attack: damage is the player's mAtk at no MP cost. The
        // index is then set to 0 so the lookups below stay in range, which also makes the plain
        // attack single-target, as skill 0 is.
        if (Battle.mMessageLog.mSkillIdx == -1)
        {
            mDamage = Chara.Charas[0].mAtk;
            mPullMP = 0;
            Battle.mMessageLog.mSkillIdx = 0;
        }
        else
        {
            mDamage = SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].Rate;
            mPullMP = SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].PullMP;
        }
        //攻撃音楽
        if (Battle.mMessageLog.mSkillIdx == SkillList.SkillNumberList.Length - 1 || Battle.mMessageLog.mSkillIdx == SkillList.SkillNumberList.Length - 2)
        {
            Program.BattleMysteryVoiceMP.PlayMP();
        }
        else
        {
            int i = r.Next(0, Program.BattleAttackVoiceMP.Length);
            Program.BattleAttackVoiceMP[i].PlayMP();
        }


        EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];
        Chara.Charas[0].mMP -= mPullMP;
        if (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
        {
            // Removes entries from the end until the list is empty, so it holds only this attack's
            // targets.
            for (int j = DamageEnemyArrayNumber.Count; j > 0; j--)
            {
                DamageEnemyArrayNumber.Remove(DamageEnemyArrayNumber[j - 1]);
            }

            for (int i = 0; i < Battle.mMessageLog.enemyidx.Count; i++)
            {
                DamageEnemyArrayNumber.Add(Battle.mMessageLog.enemyidx[i]);
                // Damage is truncated to int, so a Rate of 10.5 deals 10.
                Battle.mEnemy[Battle.mMessageLog.enemyidx[i]].Damage((int)mDamage);
            }
        }
        else
        {
            Battle.mEnemy[EnemyArrayNumber].Damage((int)mDamage);
        }
        // Hands over the turn. PlayerAttack starts the lunge and EnemyFlashNumber 0 starts the hit
        // flash. The counters are primed so the lunge step comes on the second call and the flash
        // on the fourth.
        Battle.PlayerTurn = false;
        Battle.PlayerAttack = true;
        BattleEvent.MarkAnime_Flashing = false;
        BattleEvent.EnemyFlashNumber = 0;
        BattleEvent_Management.PlayerAttack_MoveCount = 1;
        BattleEvent_Management.EnemyFlash_Count = -1;
        MessageLog.mEnemyChoice = false;
        MessageLog.mSkillChoice = false;
    }

    //\//
    public void EnterAct()
    {
        if (MessageLog.mEnemyChoice)//移動する
        {
            if (Battle.mMessageLog.mSkillIdx == -1)
            {
                damageEnemy();

            }
            else
            {
                damageEnemy();
            }

            MessageLog.mMark_Y = 393;
            Battle.mMessageLog.mMark_EnemyChoice_Y = 393;
            MessageLog.mAttack = true;
            MessageLog.mMark_EnemyChoice = "▶";
        }

        else if (MessageLog.mSkillChoice)
        {
            for (int i = 0; i < SkillList.SkillNumberList.Length; i++)
            {
                // The selected skill is used only if the player has enough MP; otherwise Enter
                // does nothing and the list stays open.
                if (Battle.mMessageLog.mSkillIdx == i && Chara.Charas[0].mMP >= SkillList.SkillNumberList[i].PullMP)
                {
                    Battle.mMessageLog.mEnemyIdx = 0;
                    if (!SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
                    {
                        MessageLog.mEnemyChoice = true;
                    }
                    else
                    {
                        damageEnemy();
                        MessageLog.mSkill = false;
                        MessageLog.mAttack = true;
                        MessageLog.mMark_Y = 393;
                    }
                    
                }
                else if (Battle.mMessageLog.mSkillIdx == SkillList.SkillNumberList.Length)
                {
                    MessageLog.mSkillChoice = false;
                }
            }
            MessageLog.mMark_SkillChoice = "▶";
        }

        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            if (MessageLog.mAttack)//ほかのターンに移る
            {
                MessageLog.mEnemyChoice = true;
                Battle.mMessageLog.mEnemyIdx = 0;
                Battle.mMessageLog.mSkillIdx = -1;

            }
            else if (MessageLog.mSkill)//Enter->スキル選択
            {
                Battle.mMessageLog.mMark_SkillChoice_Y = 293;
                MessageLog.mSkillChoice = true;
                Battle.mMessageLog.mSkillIdx = 0;

            }
            else if (MessageLog.mDefense)//ほかのターンに移る
            {
                // If the current target is dead, the first listed enemy takes its place, since
                // that index also picks the next attacker.
                if (Battle.mEnemy[EnemyArrayNumber].mHP == 0)
                {
                    Battle.mMessageLog.mEnemyIdx = 0;
                    EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];
                }
                MessageLog.mMark_Y = 393;
                MessageLog.mDefense = false;
                MessageLog.mAttack = true;
                Chara.Charas[0].mDefense = true;
                BattleEvent.MarkAnime_Flashing = false;
                // Defending deals no damage and passes the turn to the enemy with the player's
                // mDefense flag set.
                Battle.PlayerTurn = false;

            }
            else if (MessageLog.mEscape)//ほかのターンに移る
            {
                Program.EscapeMP.PlayMP();
                Result.Escape = true;
                // Escape starts the ReturnTitle countdown in BattleEvent_Management.
                BattleEvent.ReturnTitle = true;
            }
            MessageLog.mMark = "▶";
        }
    }

    //↑//
    public void UpAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if (Battle.mMessageLog.mEnemyIdx > 0)
            {
                Battle.mMessageLog.mEnemyIdx -= 1;
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 393;
            }
            MessageLog.mMark_EnemyChoice = "▶";
        }

        else if (MessageLog.mSkillChoice)
        {
            if (Battle.mMessageLog.mSkillIdx > 0)
            {
                Battle.mMessageLog.mSkillIdx -= 1;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }

        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            // Main menu rows are attack 393, skill 423, defense 453 and escape 483. Up stops at
            // attack and Down stops at escape.
            if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mAttack = true;
                MessageLog.mMark_Y -= 30;
            }
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y -= 30;
            }
            else if (MessageLog.mEscape)
            {
                MessageLog.mEscape = false;
                MessageLog.mDefense = true;
                MessageLog.mMark_Y -= 30;
            }
            MessageLog.mMark = "▶";
        }
    }

    //↓//
    public void DownAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if (Battle.mMessageLog.mEnemyIdx < Battle.mMessageLog.enemyidx.Count - 1)
            {
                Battle.mMessageLog.mEnemyIdx += 1;
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 393;
            }
            MessageLog.mMark_EnemyChoice = "▶";
        }

        else if (MessageLog.mSkillChoice)
        {
            // Allows one step past the last skill, to the closing row: with five skills the cursor
            // reaches index 5 at y 443.
            if (Battle.mMessageLog.mSkillIdx < SkillList.SkillNumberList.Length)
            {
                Battle.mMessageLog.mSkillIdx += 1;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }

        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            if (MessageLog.mAttack)
            {
                MessageLog.mAttack = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y += 30;
            }
            else if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mDefense = true;
                MessageLog.mMark_Y += 30;
            }
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mEscape = true;
                MessageLog.mMark_Y += 30;
            }
            MessageLog.mMark = "▶";
        }
    }

}
