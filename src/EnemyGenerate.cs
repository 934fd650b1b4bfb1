using System;
using System.IO;

class EnemyGenerate
{
    string data1_1;

    Int32 data2_1;
    Int32 data2_2;
    Int32 data2_3;

    Int32 data3_1;
    Int32 data3_2;
    Int32 data3_3;
    Int32 data3_4;

    public EnemyGenerate(int idx)
    {
        Battle.mEnemy = new Character[idx];
        Battle.mHPBar = new HPBar[Battle.mEnemy.Length + 1];
        for (int i = 0; i < idx; i++)
        {
            Generate(i);
            ResultEvent.GetExp += data3_4;
        }
    }
    Random r = new Random();
    void Generate(int i)//%エネミーの生成%
    {
        int f = r.Next(0, 2)+1;
        int l = r.Next(0, 4) + 1;
        string e = "エネミーリスト.txt";
        BinaryReader br = new BinaryReader(new FileStream(e, FileMode.Open));
        try
        {
            for (int j = 0; j < f; j++)
            {
                data1_1 = br.ReadString();
            }
        }
        finally
        {
            if (br != null) ((IDisposable)br).Dispose();
        }

        string n = data1_1 + ".txt";
        br = new BinaryReader(new FileStream(n, FileMode.Open));
        try
        {
            data2_1 = br.ReadInt32(); data2_2 = br.ReadInt32(); data2_3 = br.ReadInt32();
        }
        finally
        {
            if (br != null) ((IDisposable)br).Dispose();
        }

        string o = data1_1 + "_ステータス.txt";
        br = new BinaryReader(new FileStream(o, FileMode.Open));
        try
        {
            for (int j = 0; j < l; j++)
            {
                data3_1 = br.ReadInt32(); data3_2 = br.ReadInt32(); data3_3 = br.ReadInt32(); data3_4 = br.ReadInt32();
            }
        }
        finally
        {
            if (br != null) ((IDisposable)br).Dispose();
        }

        //敵生成
        if (Battle.mEnemy.Length == 1)
        {
            Battle.mEnemy[0] = new Character(data1_1, data2_1, l, data3_1, data3_2, data3_3, 615, 65, data2_2, data2_3, true);
            Battle.mHPBar[1] = new HPBar(615, 50, Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMMP, Battle.mEnemy[0].mMP);
        }
        else
        {
            Battle.mEnemy[i] = new Character(data1_1, data2_1, l, data3_1, data3_2, data3_3, i * 150 + 465, 65, data2_2, data2_3, true);
            Battle.mHPBar[i + 1] = new HPBar(i * 150 + 465, 50, Battle.mEnemy[i].mMHP, Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMMP, Battle.mEnemy[i].mMP);
        }
    }
}
