/*
 * Builds the enemy party for a battle. For each slot it picks a random enemy type and level and
 * loads that type's sprite data and stats from data files. It then creates the Character and its
 * HP bar and adds the enemy's experience to ResultEvent.GetExp. Slot 0 of mHPBar is not filled
 * here.
 */
using System;
using System.IO;

class EnemyGenerate
{
    string mName;

    Int32 mResImgNum;
    Int32 mOff_X;
    Int32 mOff_Y;

    Int32 mMHP;
    Int32 mMMP;
    Int32 mAtk;
    Int32 mExp;

    public EnemyGenerate(int idx)
    {
        Battle.mEnemy = new Character[idx];
        Battle.mHPBar = new HPBar[Battle.mEnemy.Length + 1];
        for (int i = 0; i < idx; i++)
        {
            Generate(i);
            ResultEvent.GetExp += mExp;
        }
    }
    Random r = new Random();
    void Generate(int i)//%エネミーの生成%
    {
        // EnemyNum is 1 or 2, and names are read in order, so a roll of 2 keeps the second name in
        // the list.
        int EnemyNum = r.Next(0, 2)+1;
        int Lv = r.Next(0, 4) + 1;
        string e = "エネミーリスト.txt";
        BinaryReader br = new BinaryReader(new FileStream(e, FileMode.Open));
        try
        {
            for (int j = 0; j < EnemyNum; j++)
            {
                mName = br.ReadString();
            }
        }
        finally
        {
            if (br != null) br.Dispose();
        }

        string n = mName + ".txt";
        br = new BinaryReader(new FileStream(n, FileMode.Open));
        try
        {
            mResImgNum = br.ReadInt32(); mOff_X = br.ReadInt32(); mOff_Y = br.ReadInt32();
        }
        finally
        {
            if (br != null) br.Dispose();
        }

        string o = mName + "_ステータス.txt";
        br = new BinaryReader(new FileStream(o, FileMode.Open));
        try
        {
            // Each level is a record of four ints, and reading Lv records keeps the last one, so
            // Lv 3 yields the third record's stats.
            for (int j = 0; j < Lv; j++)
            {
                mMHP = br.ReadInt32(); mMMP = br.ReadInt32(); mAtk = br.ReadInt32(); mExp = br.ReadInt32();
            }
        }
        finally
        {
            if (br != null) br.Dispose();
        }

        //敵生成
        if (Battle.mEnemy.Length == 1)
        {
            Battle.mEnemy[0] = new Character(mName, mResImgNum, Lv, mMHP, mMMP, mAtk, 615, 65, mOff_X, mOff_Y, true);
            Battle.mHPBar[1] = new HPBar(615, 50, Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMMP, Battle.mEnemy[0].mMP);
        }
        else
        {
            // Enemies are spaced 150 px apart starting at 465: slot 0 at 465, slot 1 at 615, slot
            // 2 at 765. A lone enemy sits at 615.
            Battle.mEnemy[i] = new Character(mName, mResImgNum, Lv, mMHP, mMMP, mAtk, i * 150 + 465, 65, mOff_X, mOff_Y, true);
            Battle.mHPBar[i + 1] = new HPBar(i * 150 + 465, 50, Battle.mEnemy[i].mMHP, Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMMP, Battle.mEnemy[i].mMP);
        }
    }
}
