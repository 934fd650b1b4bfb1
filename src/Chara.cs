/*
 * Builds the party once as a static table and gives each character map sprite frames, a battle
 * picture and stats. Each CharaGenerate loads its images, then reads per-level HP, MP and attack
 * from a binary file named after its job, so those files must exist when the table is first used.
 * The characters are then drawn through IDraw and take enemy hits through Damage. LvExpList
 * supplies the experience each level needs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

/// <summary>
/// Other code treats Charas[0] as the player, reading its HP for the game-over check and updating
/// its bars. Entries take the constructor's argument order, so 15, 10 becomes a starting map
/// position of 450, 300.
/// </summary>
class Chara
{
    /*  
     *  引数の説明
     *  Name        : キャラ名
     *  Work        : 職業
     *  Lv          : 現在のレベル
     *  Exp         : 現在の経験値
     *  MapImage    : マップでの画像
     *  mMap_x,  y  : マップでの移動速度
     *  Battleimage : 戦闘での画像
     *  BtX, Y      : ウィンドウのとこからのバトルでの座標
     *  BattleOffX  : バトルでの画像幅
     *  BattleOffY  : バトルでの画像高さ
     *  BattleS     : バトルでの画像サイズ
     */

    public static CharaGenerate[] Charas = {
         new CharaGenerate("黒神ポロ"  , "勇者", 1, 0, "hero01.png",   15, 10, "BattleChara01.png", 180, 170, 128,192, 1),
         new CharaGenerate("卍1号"  , "勇者", 5, 0, "hero01.png",   15, 10, "BattleChara01.png", 180, 170, 128,192, 1),
         new CharaGenerate("卍2号"  , "勇者", 20, 0, "hero01.png",   15, 10, "BattleChara01.png", 180, 170, 128,192, 1),
         new CharaGenerate("卍3号"  , "勇者", 20, 0, "hero01.png",   15, 10, "BattleChara01.png", 180, 170, 128,192, 1)

        };
}

/// <summary>
/// One character's state, shared with map, battle and result code through public fields; mHP and
/// mMP are current values, capped by mMHP and mMMP.
/// </summary>
class CharaGenerate : IDraw
{
    public string mName;
    public string mWork;
    public int mHP;
    public int mMHP;
    public int mMP;
    public int mMMP;
    public int mLv;
    public long mExp;
    public Bitmap[] mMapImage; //キャラが4方向に3コマ
    public int mMapX, mMap_x; //マップでの座標、移動での一マスの移動量
    public int mMapY, mMap_y;    
    /// <summary>
    /// Index into mMapImage: 10 means row 3, column 1 of the sprite sheet.
    /// </summary>
    public int CharaDirection = 10; //キャラを入れ替えるやつ

    public Bitmap mBattleImage; //キャラの画像
    public int mAtk; //キャラの攻撃力
    //スパゲッティーコードの原因だよん
    public int mBattleX, mBattleY, mBattle_offX, mBattle_offY, mBattle_S;
    //上の画像からの座標とサイズ

    public bool Walk = false; //動いているかどうかの判定
    /// <summary>
    /// While set, Damage halves hits, counting them in DefenseTurn and clearing the flag after the
    /// second halved hit.
    /// </summary>
    public bool mDefense = false;
    public int DefenseTurn = 0;

    //キャラの状態定義
    public int Chara_Direction = 0;

    /// <summary>
    /// The starting pixel position is the given pair times 30. MakeMapChara and LvUP run last
    /// because LvUP needs mWork and mLv; until it returns, HP, MP and attack are unset.
    /// </summary>
    public CharaGenerate(string name, string work, int lv, long exp, string mapImage, int map_x, int map_y, string battleImage, int battleX, int battleY, int battle_offX, int battle_offY, int battle_s)
    {
        this.mName = name;
        this.mWork = work;
        this.mLv = lv;
        this.mExp = exp;
        this.mMap_x = map_x;
        this.mMap_y = map_y;
        this.mMapX = this.mMap_x * 30;
        this.mMapY = this.mMap_y * 30;
        this.mBattleImage = new Bitmap(battleImage);
        this.mBattleX = battleX;
        this.mBattleY = battleY;
        this.mBattle_offX = battle_offX;
        this.mBattle_offY = battle_offY;
        this.mBattle_S = battle_s;
        MakeMapChara(mapImage);
        LvUP();
    }

    /// <summary>
    /// Cuts the sheet into a 3 by 4 grid stored row by row, so index = row * 3 + column. A 96 by
    /// 128 sheet gives twelve 32 by 32 frames. Pixels left over when a size doesn't divide evenly
    /// are dropped.
    /// </summary>
    public void MakeMapChara(string mapImage)
    {
        Bitmap CharaMove = new Bitmap(mapImage);

        int ImageWidth  = CharaMove.Width  / 3; // 出力用画像になる (0 ～ 2)  
        int ImageHeight = CharaMove.Height / 4; // ０：下　１：左　２：上　３：右 

        mMapImage = new Bitmap[12];

        //一枚の画像を0～12分割してMapImageに代入する。
        int ImageIdx = 0;
        for (int p = 0; p < 4; p++)
        {
            for (int i = 0; i < 3; i++)
            {
                mMapImage[ImageIdx] = CharaMove.Clone(new Rectangle(i * ImageWidth, p * ImageHeight, ImageWidth, ImageHeight), CharaMove.PixelFormat);
                ImageIdx++;
            }
        }
    }

    /// <summary>
    /// Reads the file from the start and keeps only the mLv-th record of three Int32 values (HP,
    /// MP, attack), so level 3 reads nine integers and uses the last three. HP and MP refill to the
    /// new maxima. The file needs at least mLv records, and at level 0 nothing changes.
    /// </summary>
    public void LvUP()
    {
        string WorkName = mWork + "_ステータス.txt";
        using (BinaryReader br = new BinaryReader(new FileStream(WorkName, FileMode.Open)))
        {
            int _LvCount;
            int _HP;
            int _MP;
            int _Atk;
            for(_LvCount = 0; _LvCount < mLv; _LvCount++)
            {
                _HP = br.ReadInt32();
                _MP = br.ReadInt32();
                _Atk = br.ReadInt32();

                this.mMHP = this.mHP = _HP;    //this.変数 = mHPで初期値設定
                this.mMMP = this.mMP = _MP;
                this.mAtk = _Atk;
            }
        }
    }

    public void draw(Graphics g)
    {
        if (Program.MapScene)
        {
            // Centres the frame horizontally on its tile and puts its bottom on the tile's bottom,
            // raised 6 pixels; a frame 2 pixels wider than a tile shifts 1 pixel left.
            g.DrawImage(mMapImage[CharaDirection], mMapX - (mMapImage[CharaDirection].Width - Map.TileSize) / 2 , mMapY - (mMapImage[CharaDirection].Height - Map.TileSize)- 6);
        }
        else if (Program.BattleScene || Program.BattleDrawing)
        {
            // Stretched to offX times S by offY times S, so 128 by 192 at the table's scale of 1.
            g.DrawImage(mBattleImage, mBattleX, mBattleY, mBattle_offX * mBattle_S, mBattle_offY * mBattle_S);
        }
        
    }

    /// <summary>
    /// Applies one enemy hit, then refreshes the HP bars; the hit sound plays even for zero damage.
    /// </summary>
    public void Damage(int _damage)
    {
        Program.EnemyAttackMP.PlayMP();

        if (!mDefense)
        {
            Console.WriteLine("_damage = " + _damage);
            mHP -= _damage;
        }
        else
        {
            // Integer division rounds down, so a 7-point hit costs 3 HP.
            mHP -= _damage / 2;
            DefenseTurn++; //2になったら防御状態を解除

            if (DefenseTurn == 2)
            {
                mDefense = false;
                DefenseTurn = 0;
            }
        }

        // HP is clamped at 0 and the loss is flagged; Program's timer then sees HP 0 and starts
        // the countdown back to the title.
        if (mHP <= 0)
        {
            mHP = 0;
            Result.Lose = true;
            BattleEvent.ReturnTitle = true;
        }

        // Each nonzero hit returns 5 MP, clamped to the maximum, so 38 of 40 becomes 40.
        if(mMP < mMMP && _damage != 0)
        {
            mMP += 5; //敵が攻撃を受けるとMPがすこし回復

            if(mMP > mMMP)
            {
                mMP = mMMP;
            }
        }

        BattleEvent.PlayerFlashNumber = 0;
        BattleEvent_Management.PlayerFlash_Count = -1; //よくわからんが完成しました

        // Bar 0 is the player's and bar 1 the first enemy's, so only that enemy's bar is refreshed
        // here.
        Battle.mHPBar[0].BarHPupdate(mHP, mMP);
        Battle.mHPBar[1].BarHPupdate(Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMP);
    }
}

class LvExpList
{
    /// <summary>
    /// NeedExp[lv] is what a character at level lv must gather to advance. Level-ups subtract it
    /// from mExp, so any surplus carries over. Code indexes this table by the current level, so mLv
    /// must stay below its length.
    /// </summary>
    public static long[] NeedExp =
        //必要な経験値がぴったり入ってます。                    
        { 0 ,    100 ,    200 ,    400 ,    700 ,  1100 ,  1600 ,  2200 ,  3000 ,   3900 ,   4900 ,   6000 ,   7100 ,   8300 ,   9600 ,  11000 ,  12500 ,  14100 ,  15700 ,  17400 ,  19200,
        21100 ,  23100 ,  25200 ,  27400 ,  29700 ,  32100 ,  34600 ,  37200 ,  39900 ,  42700 ,  45600 ,  48600 ,  51700 ,  54900 ,  58200 ,  61600 ,  65100 ,  68700 ,  72400 ,  76200 ,  80100 ,  84100 ,
                     88200 ,  92400 ,  96700 ,  101100 ,  105600 ,  110200 ,  114900 ,  119700 ,  124600 ,  129600 ,  134700 ,  139900 ,  145200 };
}
