/*
 * Represents one combatant on the battle screen: its stats, position and draw scale. Damage only
 * acts on enemies. For an enemy it lowers HP, can declare the win, charges MP, refreshes every HP
 * bar and arms an explosion attack for any enemy whose MP is full. draw renders the sprite scaled
 * by Image_S, plus the explosion overlay.
 */
using System.Drawing;

class Character : IDraw
{
    public string mName;
    public int mResImgNum;
    public int mLV;
    public int mHP;
    public int mMP;
    public int mAtk;
    public int mMHP = 100;
    public int mMMP = 100;
    public int State = 0;
    public int DefenseTurn = 0;

    public int X, Y;
    public int off_X, off_Y;

    public bool Enemy;
    public bool mDefense = false;
    public bool mExplosion = false;
    public bool mExplosionImage = false;
    public int Image_S = 1;



    Bitmap Explosion_BM = new Bitmap("explosion_0.png");
    Bitmap[] Chara_BM = new Bitmap[4] { new Bitmap("enemy_0.png"), new Bitmap("enemy_1.png"), new Bitmap("player_0.png"), new Bitmap("BattleChara01.png") };
    public Character(string name, int imgnum, int lv, int mhp, int mmp, int matk, int x, int y, int off_x, int off_y, bool enemy)
    {
        mName = name;
        mResImgNum = imgnum;
        mLV = lv;
        mMHP = mHP = mhp;
        mMMP = mMP = mmp;
        mAtk = matk;
        X = x; Y = y;
        off_X = off_x; off_Y = off_y;
        Enemy = enemy;
        // Enemy MP works as a charge meter that starts empty, while mMMP keeps the full maximum.
        if (Enemy)
        {
            mMP = 0;
        }
    }

    public void Damage(int _damage)
    {
        if (Enemy)
        {
            Program.EnemyDamageMP.PlayMP();
            Enemy_Damage(_damage);
        }
    }


    void Enemy_Damage(int _damage)
    {
        mHP -= _damage;

        if (mHP <= 0)
        {
            mHP = 0;
            bool AllDead = true;
            for (int i = 0; i < Battle.mEnemy.Length; i++)
            {
                if (Battle.mEnemy[i].mHP > 0)
                {
                    AllDead = false;
                }
            }
            if (AllDead)
            {
                Result.Win = true;
                BattleEvent.ReturnTitle = true;
            }

        }

        // Each hit charges the struck enemy by 15 MP, capped at the maximum. With mMMP 100 and mMP
        // 90 it becomes 100, so the loop below sets mExplosion and empties the meter.
        if (mMP < mMMP)
        {
            mMP += 15;
            if (mMP > mMMP) mMP = mMMP;
        }
        Battle.mHPBar[0].BarHPupdate(Chara.Charas[0].mHP, Chara.Charas[0].mMP);

        for (int i = 0; i < Battle.mEnemy.Length; i++)
        {
            Battle.mHPBar[i + 1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);
            if (Battle.mEnemy[i].mMP == Battle.mEnemy[i].mMMP)
            {
                Battle.mEnemy[i].mExplosion = true;
                Battle.mEnemy[i].mMP = 0;
            }
        }
    }

    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            // An Image_S of 0 draws the sprite at zero size, which is how the flash code hides it.
            g.DrawImage(Chara_BM[mResImgNum], X, Y, off_X * Image_S, off_Y * Image_S);
            if (mExplosionImage)
            {
                g.DrawImage(Explosion_BM, X - 500, Y - 200, 800, 700);
            }
        }
    }

}
