/*
 * Runs map exploration. A static per-call handler moves the leader tile by tile, makes followers
 * trail it, scrolls the view near the edges, fires tile effects and random encounters, and drives
 * the map menu, while Paint draws the registered layers. Movement and scrolling are started here
 * but stepped by MapEvent, and the shared static flags CharaWalk, Scroll and MeetEnemy decide
 * which phase runs on each call. The constructor must run before KeyDown, because it copies the
 * window size into WIDTH and HEIGHT, which the bounds and scroll checks use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

class Map
{
    //通行不可のタイル番号
    public static byte[] mMapNG = { 1, 2, 5, 6, 7, 8 };
    /// <summary>
    /// Compared against the object tile value minus one, so object values 1 to 6 block movement,
    /// while 0 and the effect values 7 and 8 let the character pass.
    /// </summary>
    public static byte[] mObjeMapNG = { 0, 1, 2, 3, 4, 5 };

    //メニューコマンド
    public static MenuCommand mMenuCom = new MenuCommand();
    public static Random r = new Random();

    //マップ要素
    public static int MapIdx = 0;
    private StatusBar mStatusBar;

    private MapImage mMapImage;
    private MapImage mObjeMapImage;

    public static int TileSize = 30;
    public static int Chara_Direction;
    public static int WIDTH;
    public static int HEIGHT;

    //次のキャラの位置
    public static int mMX = 0;
    public static int mMY = 0;
    /// <summary>
    /// Set by MapEvent.MapChenge so that the next MapScroll call only clears it instead of
    /// scrolling.
    /// </summary>
    public static bool Chenge = false;
    public static bool Scroll = false;
    public static bool CharaWalk = false;
    public static bool MeetEnemy = false;
    #region 描画系
    public List<IDraw> mMapDraw = new List<IDraw>();
    public List<IDraw> mMenuDraw = new List<IDraw>();

    //吹き出しの表示に。
    private Battle_Flag_Flash_Anime mBattle_Flag_Flash_Anime = new Battle_Flag_Flash_Anime();
    #endregion
    /// <summary>
    /// Requires Chara.Charas to be filled already. Layers are added in paint order, so the base map
    /// is covered by the object map, the characters, the status bar and finally the flash
    /// animation.
    /// </summary>
    public Map()
    {
        WIDTH = Program.WIDTH;
        HEIGHT = Program.HEIGHT;
        mStatusBar = new StatusBar(Chara.Charas[0].mHP, Chara.Charas[0].mMHP);
        mMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.Map, 0);
        mObjeMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.ObjeMap, 1);

        mMapDraw.Add(mMapImage);
        mMapDraw.Add(mObjeMapImage);
        for (int i = 0; i < Chara.Charas.Length; i++)
        {
            mMapDraw.Add(Chara.Charas[i]);
        }
        mMapDraw.Add(mStatusBar);
        mMenuDraw.Add(mMenuCom);

        mMapDraw.Add(mBattle_Flag_Flash_Anime);       

        
    }

    /// <summary>
    /// Handles one tick of map logic from Program.mDownKey: the encounter countdown first, then any
    /// walk or scroll step in progress, returning early while it is unfinished, and only then
    /// movement input or, with the menu open, menu navigation.
    /// </summary>
    public static void KeyDown()
    {
        // Toggles CharaSpeed between 3 and 6: 3 doubles to 6, and any other value is halved,
        // turning 6 back into 3.
        if (Program.mDownKey[6] == 1)
        {
            if ((MapEvent.CharaSpeed == 3))
            {
                MapEvent.CharaSpeed *= 2;
            }
            else
            {
                MapEvent.CharaSpeed /= 2;
            }
        }
        // Counts ticks after an encounter: counts 0 to 3 toggle the flash flag, 4 to 9 only count,
        // and at 10 the battle starts and the method returns before incrementing, leaving the
        // reset to BattleStart.
        if (MeetEnemy)
        {
            if (MapEvent.BattleStart_Count < 4)
            {
                MapEvent.MeetEnemy();
            }
            else if (MapEvent.BattleStart_Count == 10)
            {
                MapEvent.BattleStart();
                return;
            }
            MapEvent.BattleStart_Count++;
        }

        #region マップの動きと画像Idx変更
        if (Map.CharaWalk || Map.Scroll)
        {
            if (Map.Scroll)
            {
                // Subtracting one and dividing by 3 maps the leader's base directions to axes: 1
                // and 10 give 0 and 3, a vertical scroll, while 4 and 7 give 1 and 2, a horizontal
                // one.
                int mDir = (Chara_Direction - 1) / 3;
                if (mDir == 0 || mDir == 3)
                {
                    MapEvent.Scroll_Now(ref MapImage._Map_y, ref MapImage.Map_y, ref MapImage.Map_yF);
                }
                else
                {
                    MapEvent.Scroll_Now(ref MapImage._Map_x, ref MapImage.Map_x, ref MapImage.Map_xF);
                }
            }
            else if (Map.CharaWalk)
            {
                for (int i = 0; i < Chara.Charas.Length; i++)
                {
                    if (Chara.Charas[i].Walk)
                    {
                        Chara.Charas[i].Chara_Direction = Chara.Charas[i].CharaDirection;
                        // There is no minus one here, because during a step the direction sits
                        // between one below and one above its base; for base 10 that is 9 to 11,
                        // and all of these divide to 3.
                        int mDir = Chara.Charas[i].Chara_Direction / 3;
                        if (mDir == 0 || mDir == 3)
                        {
                            MapEvent.CharaMove_Now(ref Chara.Charas[i].mMapY, ref Chara.Charas[i].mMap_y);
                        }
                        else
                        {
                            MapEvent.CharaMove_Now(ref Chara.Charas[i].mMapX, ref Chara.Charas[i].mMap_x);
                        }
                    }
                }
                // Only walking counts here; during a scroll, MapEvent.Scroll_Now advances this
                // counter itself.
                MapEvent.CharaWalkAnime_Idx++;
            }

            System.Console.WriteLine("MapEvent.CharaWalkAnime_Idx = " + MapEvent.CharaWalkAnime_Idx);
            // The frame period shrinks with speed: CharaSpeed 3 gives 4 / 1 = 4 ticks per sprite
            // change, and CharaSpeed 6 gives 4 / 2 = 2.
            if (MapEvent.CharaWalkAnime_Idx == 4 / (MapEvent.CharaSpeed / 3))
            {
                System.Console.WriteLine("kkk");
                MapEvent.CharaWalkAnime();
                MapEvent.CharaWalkAnime_Idx = 0;
            }

            if (Map.Scroll || Map.CharaWalk)
            {
                return;
            }

            // The step is finished. The walk cycle left each walker offset by CharaWalkImage_Idx -
            // 1 from its base direction (for example -1 at index 0), so subtracting that restores
            // the standing direction before the counters reset.
            for (int i = 0; i < Chara.Charas.Length; i++)
            {
                if (Chara.Charas[i].Walk)
                {
                    Chara.Charas[i].CharaDirection -= (MapEvent.CharaWalkImage_Idx - 1);
                    Chara.Charas[i].Chara_Direction = Chara.Charas[i].CharaDirection;
                }
            }
            MapEvent.CharaWalkImage_Idx = 1;
            MapEvent.CharaWalkAnime_Idx = 0;
        }
        #endregion

        // This is also reached in the tick a step finishes, so a held key starts the next step
        // without a pause.
        if (!Program.MapMenuScene)
        {

            if (Program.mDownKey[5] == 1)
            {
                Program.WindowOpenMP.PlayMP();
                Program.MapMenuScene = true;

            }
            // mMX and mMY are the leader's target in screen tile coordinates; map lookups add the
            // MapImage.Map_x and Map_y scroll offsets to reach map coordinates.
            mMX = Chara.Charas[0].mMap_x;
            mMY = Chara.Charas[0].mMap_y;
            Chara_Direction = Chara.Charas[0].CharaDirection;
            if (!(MeetEnemy))
            {
                if (Program.mDownKey[(int)DIK_KEYS.UP] > 0 || Program.mDownKey[(int)DIK_KEYS.UP] > 0 || Program.mDownKey[(int)DIK_KEYS.UP] > 0 || Program.mDownKey[(int)DIK_KEYS.UP] > 0)
                {
                    // Copies back to front so each follower takes the tile of the one ahead before
                    // that tile is overwritten.
                    for (int i = Chara.Charas.Length - 1; i > 0; i--)
                    {
                        Chara.Charas[i].mMap_x = Chara.Charas[i - 1].mMap_x;
                        Chara.Charas[i].mMap_y = Chara.Charas[i - 1].mMap_y;
                    }
                }
                if (Program.mDownKey[(int)DIK_KEYS.UP] > 0)
                {
                    --mMY;
                    Chara.Charas[0].CharaDirection = 10;
                }
                else if (Program.mDownKey[2] > 0)
                {
                    --mMX;
                    Chara.Charas[0].CharaDirection = 4;
                }
                else if (Program.mDownKey[(int)DIK_KEYS.DOWN] > 0)
                {
                    ++mMY;
                    Chara.Charas[0].CharaDirection = 1;
                }
                else if (Program.mDownKey[4] > 0)
                {
                    ++mMX;
                    Chara.Charas[0].CharaDirection = 7;
                }
                else
                {
                    //キーが押されていないとき
                    return;
                }

                //マップチップの外にでないようにする処理
                if (!(mMX >= 0 && mMX < WIDTH / TileSize &&
                    mMY >= 0 && mMY < HEIGHT / TileSize))
                {
                    return;
                }

                //移動できないタイルにあたった場合は処理を抜ける
                for (int i = 0; i < mMapNG.Length; ++i)
                {
                    if (MapResource.Map[MapIdx][mMY + MapImage.Map_y,
                        mMX + MapImage.Map_x] == mMapNG[i])
                    {
                        return;
                    }
                }

                //静的オブジェクト
                for (int i = 0; i < mObjeMapNG.Length; ++i)
                {
                    if (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y,
                        mMX + MapImage.Map_x] - 1 == mObjeMapNG[i])
                    {
                        return;
                    }
                }

                //マップ切り替え;
                if (MapResource.Map[MapIdx][mMY + MapImage.Map_y,
                        mMX + MapImage.Map_x] == 10)
                {
                    // Base tile 10 goes back one map and 11 goes forward; characters face 1 after
                    // going back and 10 after going forward, the same values set for the DOWN and
                    // UP keys.
                    MapEvent.MapChenge(-1);
                    for (int i = 0; i < Chara.Charas.Length; i++)
                    {
                        Chara.Charas[i].CharaDirection = 1;
                    }
                }
                else if (MapResource.Map[MapIdx][mMY + MapImage.Map_y,
                    mMX + MapImage.Map_x] == 11)
                {
                    MapEvent.MapChenge(1);
                    for (int i = 0; i < Chara.Charas.Length; i++)
                    {
                        Chara.Charas[i].CharaDirection = 10;
                    }
                }

                //回復;
                if (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y,
                       mMX + MapImage.Map_x] == 7)
                {
                    // Object value 7 restores the leader to full HP, and value 8 takes 20 HP
                    // through MapEvent.Poison.
                    MapEvent.MaxHeel();
                }
                else if (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y,
                       mMX + MapImage.Map_x] == 8)
                {
                    MapEvent.Poison(20);
                }


                // Walking spreads back one follower per step: a follower starts walking once the
                // one ahead walks, then takes its predecessor's current facing and tile as its new
                // target.
                for (int i = Chara.Charas.Length - 1; i > 0; i--)
                {
                    if (!Chara.Charas[i].Walk && Chara.Charas[i - 1].Walk)
                    {
                        Chara.Charas[i].Walk = true;
                    }
                    if (Chara.Charas[i].Walk)
                    {
                        Chara.Charas[i].Chara_Direction = Chara.Charas[i].CharaDirection;
                        System.Console.WriteLine("Chara.Charas[ " + i + " - 1 ].CharaDirection = " + Chara.Charas[i - 1].CharaDirection);
                        System.Console.WriteLine("Chara.Charas[ " + i + " ].CharaDirection = " + Chara.Charas[i].CharaDirection);

                        Chara.Charas[i].CharaDirection = Chara.Charas[i - 1].Chara_Direction;
                        Chara.Charas[i].mMap_x = Chara.Charas[i - 1].mMap_x;
                        System.Console.WriteLine("Chara.Charas[ " + i + " ].mMap_x = " + Chara.Charas[i].mMap_x);
                        System.Console.WriteLine("Chara.Charas[ " + i + " ].mMap_y = " + Chara.Charas[i].mMap_y);
                        Chara.Charas[i].mMap_y = Chara.Charas[i - 1].mMap_y;
                        System.Console.WriteLine("Chara.Charas[ " + i + " ].mMap_x = " + Chara.Charas[i].mMap_x);
                        System.Console.WriteLine("Chara.Charas[ " + i + " ].mMap_y = " + Chara.Charas[i].mMap_y);
                    }
                }


                //ここまでくるのは歩行形態をしていいのだよね。

                Program.FootstepMP.PlayMP();
                // Scrolling takes priority over moving the leader. When the target lies within 5
                // tiles of a screen edge and the map extends further that way, the view shifts one
                // tile and the leader keeps its screen position. Only one axis scrolls per step,
                // checked in the order decreasing x, increasing x, decreasing y, increasing y.
                if ((MapImage.Map_x > 0 &&
                    mMX < 5))
                {
                    MapEvent.MapScroll(ref MapImage._Map_x, ref MapImage.Map_x, ref MapImage.Map_xF, -1);
                }
                else if ((MapImage.Map_x < MapResource.Map_WIDTH[MapIdx] - WIDTH / TileSize &&
                    mMX >= WIDTH / TileSize - 5))
                {
                    MapEvent.MapScroll(ref MapImage._Map_x, ref MapImage.Map_x, ref MapImage.Map_xF, 1);
                }
                else if ((MapImage.Map_y > 0 &&
                    mMY < 5))
                {
                    MapEvent.MapScroll(ref MapImage._Map_y, ref MapImage.Map_y, ref MapImage.Map_yF, -1);
                }
                else if ((MapImage.Map_y < MapResource.Map_HEIGHT[MapIdx] - HEIGHT / TileSize &&
                    mMY >= HEIGHT / TileSize - 5))
                {
                    MapEvent.MapScroll(ref MapImage._Map_y, ref MapImage.Map_y, ref MapImage.Map_yF, 1);
                }
                else
                {
                    // No scroll is needed, so the leader itself moves on screen and the CharaWalk
                    // phase begins.
                    Chara.Charas[0].mMap_x = mMX;
                    Chara.Charas[0].mMap_y = mMY;
                    CharaWalk = true;

                    if (!Chara.Charas[0].Walk)
                    {
                        Chara.Charas[0].Walk = true;
                        Chara.Charas[0].Chara_Direction = Chara.Charas[0].CharaDirection;
                    }

                    //戦闘エンカウント系;
                    if (MapIdx != 0)
                    {
                        // Next(0, 10) + 1 yields 1 to 10, so each walking step outside map 0 has a
                        // one-in-ten chance to start an encounter; scroll steps never roll.
                        int rand = r.Next(0, 10) + 1;
                        if (rand == 1)
                        {
                            Program.MapMP[Map.MapIdx].StopMP();
                            Program.MeetEnemyMP.PlayMP();
                            MeetEnemy = true;
                        }
                    }
                }
                Chara_Direction = Chara.Charas[0].CharaDirection;
            }
        }
        else
        {
            // RETURN toggles the chosen state of the highlighted command, with open and close
            // sounds.
            if (Program.mDownKey[(int)DIK_KEYS.RETURN] == 1)
            {
                if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
                {
                    Program.WindowOpenMP.PlayMP();
                    mMenuCom.ComList[mMenuCom.ComIdx].Choose = true;
                }
                else
                {
                    Program.WindowCloseMP.PlayMP();
                    mMenuCom.ComList[mMenuCom.ComIdx].Choose = false;
                }
            }

            // The cursor stays within 0 to ComList.Length - 1 and is locked while the current
            // command is chosen; the move sound plays even when the cursor cannot move.
            if (Program.mDownKey[(int)DIK_KEYS.DOWN] == 1)
            {
                Program.WindowMoveMP.PlayMP();
                if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
                {
                    if (mMenuCom.ComIdx < mMenuCom.ComList.Length - 1)
                    {
                        mMenuCom.ComIdx++;
                    }
                }
            }

            if (Program.mDownKey[(int)DIK_KEYS.UP] == 1)
            {
                Program.WindowMoveMP.PlayMP();
                if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
                {
                    if (mMenuCom.ComIdx > 0)
                    {
                        mMenuCom.ComIdx--;
                    }
                }
            }
            // Closing the menu resets the cursor and clears every command's chosen state, so the
            // menu reopens at its first entry with nothing chosen.
            if (Program.mDownKey[5] == 1)
            {
                Program.WindowCloseMP.PlayMP();
                Program.MapMenuScene = false;
                mMenuCom.ComIdx = 0;
                for (int i = 0; i < mMenuCom.ComList.Length; i++)
                {
                    mMenuCom.ComList[i].Choose = false;
                }
            }
        }
    }

    /// <summary>
    /// Map layers draw in registration order on each call; the menu list is drawn last, over the
    /// map, and only while the menu scene is active.
    /// </summary>
    public void Paint(Graphics g)
    {
        foreach (IDraw i in mMapDraw)
            i.draw(g);

        if (Program.MapMenuScene)
        {
            foreach (IDraw i in mMenuDraw)
                i.draw(g);
        }
    }
}
