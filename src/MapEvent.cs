/*
 * Holds the static steps that Map.KeyDown triggers or repeats: tile effects on the leader's HP,
 * switching maps with music and character placement, per-tick advances of scrolling and walking,
 * the walk sprite cycle, the encounter flash toggle and the switch into battle. CharaSpeed and the
 * animation counters are shared with Map, which reads and resets them between steps.
 */
using System;
using System.Collections.Generic;

class MapEvent
{
    public static Random r = new Random();

    public static bool CharaWalkAnime_Turn = false;
    public static bool MeetEnemy_FlashLit = false;

    public static int CharaWalkAnime_Idx = 0;
    public static int CharaWalkImage_Idx = 1;
    public static int CharaSpeed = 3;
    public static int BattleStart_Count = 0;


    public static void MaxHeel()
    {
        Program.HeelMP.PlayMP();
        Chara.Charas[0].mHP = Chara.Charas[0].mMHP;
        StatusBar.Update(Chara.Charas[0].mHP);
    }

    public static void Poison(int _damage)
    {
        Program.PoisonMP.PlayMP();
        Chara.Charas[0].mHP -= _damage;
        StatusBar.Update(Chara.Charas[0].mHP);
    }

    /// <summary>
    /// Stops the current map's music before changing MapIdx, then loops the new map's music. Moving
    /// forward puts every character on the bottom screen row and shows the bottom of the new map;
    /// moving back puts them on row 1 with the view at the top.
    /// </summary>
    public static void MapChenge(int _ChengeIdx)
    {
        Program.MapMP[Map.MapIdx].StopMP();
        Map.MapIdx += _ChengeIdx;
        Program.MapMP[Map.MapIdx].RoopPlayMP();
        if (_ChengeIdx > 0)
        {
            for (int i = 0; i < Chara.Charas.Length; i++)
            {
                Chara.Charas[i].mMap_y = Map.HEIGHT / Map.TileSize - 1;
            }
            //表示チップ位置を右下に;
            MapImage.Map_y = MapResource.Map_HEIGHT[Map.MapIdx] - Map.HEIGHT / Map.TileSize;
        }
        else
        {
            for (int i = 0; i < Chara.Charas.Length; i++)
            {
                Chara.Charas[i].mMap_y = 1;
            }
            //表示チップ位置を左上に;
            MapImage.Map_y = 0;
        }

        // Pixel Y is rebuilt from the tile row, every character takes the leader's pixel X, and
        // walking stops; Chenge then makes the next MapScroll call do nothing except clear it.
        for (int i = 0; i < Chara.Charas.Length; i++)
        {
            Chara.Charas[i].mMapY = Chara.Charas[i].mMap_y * Map.TileSize;
            Chara.Charas[i].mMapX = Chara.Charas[0].mMapX;
            Chara.Charas[i].Walk = false;
        }

        Map.Chenge = true;
    }

    /// <summary>
    /// Shifts the tile offset map_ by Idx at once and starts the pixel offset map_F one speed step
    /// in the opposite sign; Scroll_Now then grows map_F on each tick.
    /// </summary>
    public static void MapScroll(ref int _map_, ref int map_, ref int map_F, int Idx)
    {
        if (Map.Chenge)
        {
            Map.Chenge = false;
        }
        else
        {
            map_ += Idx;
            if (Idx < 0)
            {
                map_F += CharaSpeed;
            }
            else
            {
                map_F -= CharaSpeed;
            }
            Map.Scroll = true;
        }
    }

    /// <summary>
    /// While map_F is nonzero and below TileSize in magnitude, it grows by CharaSpeed in its own
    /// sign, for example 3, 6, ... 30 at speed 3. The next call commits map_ into _map_, zeroes
    /// map_F and ends the scroll.
    /// </summary>
    public static void Scroll_Now(ref int _map_, ref int map_, ref int map_F)
    {
        if (map_F != 0 && Math.Abs(map_F) < Map.TileSize)
        {
            map_F += Math.Sign(map_F) * CharaSpeed;
        }
        else
        {
            _map_ = map_;
            map_F = 0;
            Map.Scroll = false;
        }

        CharaWalkAnime_Idx++;
    }

    /// <summary>
    /// Moves a pixel coordinate toward its tile target chara_ * TileSize. At speed 6 with 3 pixels
    /// left it steps only 3, so 147 lands on 150 instead of passing it.
    /// </summary>
    public static void CharaMove_Now(ref int chara, ref int chara_)
    {
        int Speed = CharaSpeed;
        if (Speed == 6 && Math.Abs(chara - chara_ * Map.TileSize) == 3)
        {
            Speed = 3;
        }
        chara += Math.Sign(chara_ * Map.TileSize - chara) * Speed;
        if (chara == chara_ * Map.TileSize)
        {
            Map.CharaWalk = false;
        }
    }

    /// <summary>
    /// Swings each walker's CharaDirection one frame at a time: CharaWalkImage_Idx, starting at 1,
    /// goes 0, 1, 2, 1, 0, and each end flips the turn flag, so directions stay within one of their
    /// base.
    /// </summary>
    public static void CharaWalkAnime()
    {
        if (CharaWalkAnime_Turn)
        {
            System.Console.WriteLine("あがったぁぁぁ！↺");
            System.Console.WriteLine("CharaWalkImage_Idx = " + CharaWalkImage_Idx);
            for (int i = 0; i < Chara.Charas.Length; i++)
            {
                if (Chara.Charas[i].Walk)
                {
    
                        Chara.Charas[i].CharaDirection++;
                }
            }
            CharaWalkImage_Idx++;

            if (CharaWalkImage_Idx == 2)
            {
                System.Console.WriteLine("Tuen!!!");
                CharaWalkAnime_Turn = false;
            }
        }
        else
        {
            //往
            System.Console.WriteLine("さがったぁぁぁ！↷");
            System.Console.WriteLine("CharaWalkImage_Idx = " + CharaWalkImage_Idx);
            for (int i = 0; i < Chara.Charas.Length; i++)
            {   
                if (Chara.Charas[i].Walk)
                {
                   
                        Chara.Charas[i].CharaDirection--;
                }
            }
            CharaWalkImage_Idx--;

            if (CharaWalkImage_Idx == 0)
            {
                System.Console.WriteLine("Tuen!!!");
                CharaWalkAnime_Turn = true;
            }
        }
    }

    public static void MeetEnemy()
    {

        if (!MeetEnemy_FlashLit)
        {
            MeetEnemy_FlashLit = true;
        }
        else
        {
            MeetEnemy_FlashLit = false;
        }
        //☆エンカウント
    }

    public static void BattleStart()
    {
        Program.MapScene = false;
        Program.BattleScene = true;
        KeyAction.EnemyArrayNumber = 0;
        // Next(0, 3) + 1 gives 1 to 3 enemies.
        int Rand = r.Next(0, 3) + 1;     //敵の数;
        new EnemyGenerate(Rand);
        Battle.mHPBar[0] = new HPBar(180, 150, Chara.Charas[0].mMHP, Chara.Charas[0].mHP, Chara.Charas[0].mMMP, Chara.Charas[0].mMP);

        // Enemies, then HP bars, are inserted after the first two draw entries.
        Battle.mBattleDraw.InsertRange(2, Battle.mEnemy);
        Battle.mBattleDraw.InsertRange(2 + Battle.mEnemy.Length, Battle.mHPBar);

        BattleEvent.MarkAnime_Flashing = true;
        //[0]にしか使わない。
        Battle.mHPBar[0].BarHPupdate(Chara.Charas[0].mHP, Chara.Charas[0].mMP);
        Program.BattleStartVoiceMP.PlayMP();
        Program.BattleMP.RoopPlayMP();
        BattleStart_Count = 0;
        Map.MeetEnemy = false;
    }


}
