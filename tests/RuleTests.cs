/*
 * Checks the rules beneath the features: level-up stats read from the hero's status file, walking
 * that always ends on a middle frame, how defending and hits change the hero's HP and MP, skill MP
 * costs and all-enemy hits, the win condition with MP filling into an explosion, and a defending
 * hero living through that blast.
 */
using Xunit;

//仕事の下にある決まりごと
public class RuleTests : GameTest
{
    [Fact]
    public void LevelUp_EachNewLevelIsReadFromTheHeroStatusFile()
    {
        // The exp for exactly two levels takes the hero from level 1 to 3 with 0 exp left.
        ResultEvent.GetExp = (int)(LvExpList.NeedExp[1] + LvExpList.NeedExp[2]);
        ResultEvent.CharaExpUp_Skip();
        Assert.Equal(3, Hero.mLv);
        Assert.Equal(0, Hero.mExp);
        Assert.Equal(new[] { 120, 110, 24 }, new[] { Hero.mMHP, Hero.mMMP, Hero.mAtk });
    }

    [Fact]
    public void Walk_KeysHeldShortAndLongLeaveEveryMemberOnAMiddleFrame()
    {
        Press(Enter);
        // Each row is a key, the ticks it is held, then the ticks after release; the mixed lengths
        // leave walks cut off partway through a step.
        int[,] holds = { { Right, 10, 0 }, { Right, 10, 1 }, { Left, 7, 2 }, { Up, 6, 3 }, { Left, 4, 3 }, { Right, 6, 2 }, { Down, 2, 1 } };
        for (int h = 0; h < holds.GetLength(0); h++)
        {
            Program.mDownKey[holds[h, 0]] = 1;
            Tick(holds[h, 1]);
            Program.mDownKey[holds[h, 0]] = 0;
            Tick(holds[h, 2]);
        }
        WalkEnd();
        // Each direction has three frames, and a value of 1 modulo 3 is the middle one.
        Assert.All(Chara.Charas, c => Assert.Equal(1, c.CharaDirection % 3));
    }

    [Fact]
    public void HeroDamage_DefendHalvesTwoHitsAndMpRisesOnlyOnAHitUpToItsMax()
    {
        StartBattle(1);
        Press(Down);
        Press(Down);
        Press(Enter);                   //防御
        Assert.True(Hero.mDefense);
        Hero.mMP = Hero.mMMP - 2;
        Hero.Damage(10);
        // Starting 2 below full, MP rises on the hit but stops at its maximum.
        Assert.Equal(Hero.mMMP, Hero.mMP);
        Hero.Damage(10);
        Hero.Damage(10);
        // Defending halves two hits, 10 to 5 each, and the third hit takes the full 10.
        Assert.Equal(Hero.mMHP - 5 - 5 - 10, Hero.mHP);
        Assert.False(Hero.mDefense);

        Hero.mMP = 0;
        Hero.Damage(0);
        // A hit of zero does not raise MP.
        Assert.Equal(0, Hero.mMP);
    }

    [Fact]
    public void Skills_SpendMpAllHitsEveryLivingEnemyAndTooLittleMpIsRefused()
    {
        StartBattle(3);
        BattleEvent.r = new Roll(0);
        Battle.mEnemy[1].mHP = 0;
        Paint();
        Press(Down);
        Press(Enter);                   //スキル
        Press(Down);
        Press(Down);
        // Skill then the third skill in the list: a kick that hits all enemies.
        Press(Enter);                   //回し蹴り (全)
        Skill skill = SkillList.SkillNumberList[2];
        Assert.Equal(Hero.mMMP - skill.PullMP, Hero.mMP);
        Assert.Equal(Battle.mEnemy[0].mMHP - (int)skill.Rate, Battle.mEnemy[0].mHP);
        // The enemy already at 0 HP is skipped by the all-enemy hit.
        Assert.Equal(0, Battle.mEnemy[1].mHP);
        Assert.Equal(Battle.mEnemy[2].mMHP - (int)skill.Rate, Battle.mEnemy[2].mHP);
        EnemyTurn();

        // MP is one short of the first skill's cost.
        Hero.mMP = SkillList.SkillNumberList[0].PullMP - 1;
        Press(Down);
        Press(Enter);
        Press(Enter);                   //グーパンチ
        Assert.True(MessageLog.mSkillChoice);
        Assert.False(MessageLog.mEnemyChoice);
        // The skill is refused: the skill list stays open, no enemy choice follows, and no MP is
        // spent.
        Assert.Equal(SkillList.SkillNumberList[0].PullMP - 1, Hero.mMP);
    }

    [Fact]
    public void EnemyDamage_WinOnlyWhenEveryEnemyIsDownAndMpCapsIntoAnExplosion()
    {
        StartBattle(2);
        Character first = Battle.mEnemy[0], second = Battle.mEnemy[1];
        first.Damage(first.mHP);
        // One enemy down is not a win while another still stands.
        Assert.False(Result.Win);
        second.mMP = second.mMMP - 5;
        second.Damage(second.mHP + 1);
        Assert.True(Result.Win);
        // Damage beyond the remaining HP stops at 0, and MP 5 below full fills on this hit into an
        // explosion.
        Assert.Equal(0, second.mHP);
        Assert.True(second.mExplosion);
    }

    [Fact]
    public void Explosion_AHeroWhoDefendsLivesThroughItAndTheBlastOfTheEnemyThatBlewGoes()
    {
        Hero.mLv = 20;
        Hero.LvUP();
        StartBattle(2);
        BattleEvent.r = new Roll(0);
        Character second = Battle.mEnemy[1];
        Press(Down);
        Press(Down);
        Press(Enter);                   //防御
        EnemyTurn();
        second.mMP = second.mMMP - 15;
        Press(Enter);
        Press(Down);
        // Down moves the target to the second enemy, whose MP fills when it is hit.
        Press(Enter);                   //二体目を攻撃して MP が満ちる
        EnemyTurn();
        // The 500 blast is halved by the defend, to 250.
        Assert.Equal(Hero.mMHP - 500 / 2, Hero.mHP);
        // The blast image of the enemy that exploded is gone after the enemy turn.
        Assert.False(second.mExplosionImage);
    }
}
