/*
 * Each test plays one feature the player sees, using GameTest's key and timer helpers: the title,
 * walking, speed, map changes, healing and poison tiles, the menu, encounters, battle commands,
 * the enemy's turn, results and window resizing. Positions are traced from the hero's start at
 * column 15, row 10. DataMakerTest runs DataMaker.exe in a fresh empty folder and checks that it
 * writes exactly the three data files shipped with the game, byte for byte.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

//一つの仕事に一つのテスト
public class JobTests : GameTest
{
    [Fact]
    public void Start_ShowsTheTitleIn900x600()
    {
        Assert.True(Program.TitleScene);
        Assert.Equal(new Size(900, 600), game.ClientSize);
        // The title screen is white at the top-left corner.
        Assert.Equal(Color.White.ToArgb(), Paint().GetPixel(10, 10).ToArgb());
    }

    [Fact]
    public void StartTheGame_EnterOnTheTitleShowsTheMap()
    {
        Press(Enter);
        Assert.True(Program.MapScene);
        Assert.False(Program.TitleScene);
    }

    [Fact]
    public void Walk_OneTileAStepFollowersTrailBlockedTilesStopAndTheViewScrolls()
    {
        Press(Enter);
        Step(Down);
        // The first step moves down to row 11; the second is refused, so the hero stays on row 11
        // with its pixel position still on that tile.
        Step(Down);                     //(15,12) は岩 (オブジェクト 2)
        Assert.Equal(11, Hero.mMap_y);
        Assert.Equal(11 * Map.TileSize, Hero.mMapY);
        Step(Up);
        Step(Left);
        Step(Up);                       //(14,9) は池 (地面 2)
        // Up goes back to row 10 and Left to column 14; then the pond at row 9 blocks Up.
        Assert.Equal(new[] { 14, 10 }, new[] { Hero.mMap_x, Hero.mMap_y });

        Step(Right, 6);
        // After six steps right from column 14, the hero is at 20, and the three followers stand
        // one tile behind each other on the tiles the hero just left.
        Assert.Equal(new[] { 20, 19, 18, 17 }, Chara.Charas.Select(c => c.mMap_x));
        Assert.All(Chara.Charas, c => Assert.Equal(10, c.mMap_y));

        Step(Right, 5);                 //画面の右から5マスで画面が動く
        Assert.Equal(24, Hero.mMap_x);
        // Five more steps reach column 24, and the view shifts one column.
        Assert.Equal(1, MapImage.Map_x);
    }

    [Fact]
    public void WalkingSpeed_ShiftTogglesBetween3And6()
    {
        Press(Enter);
        Press(Shift);
        Assert.Equal(6, MapEvent.CharaSpeed);
        Step(Right);
        // At speed 6 the step from column 15 still ends exactly on the tile edge of column 16.
        Assert.Equal(16 * Map.TileSize, Hero.mMapX);
        Press(Shift);
        Assert.Equal(3, MapEvent.CharaSpeed);
    }

    [Fact]
    public void ChangeMap_Tile11LeadsToMap1AndItsTile10Back()
    {
        Press(Enter);
        Map.r = new Roll(5);            //敵に会わない
        // Ten steps north carry the hero onto the exit to map 1; the hero arrives on row 19, and
        // the view starts at row 10.
        Step(Up, 10);
        Assert.Equal(1, Map.MapIdx);
        Assert.Equal(19, Hero.mMap_y);
        Assert.Equal(10, MapImage.Map_y);

        Step(Up);
        Step(Down);
        Assert.Equal(0, Map.MapIdx);
        Assert.Equal(1, Hero.mMap_y);
        // After stepping up once and back down, the hero is back on map 0 at row 1 with the view
        // at the top.
        Assert.Equal(0, MapImage.Map_y);
    }

    [Fact]
    public void HealPoisonAndFall_HpChangesAndAtZeroTheTitleComesBack10TicksLater()
    {
        Press(Enter);
        Step(Right, 3);                 //毒
        // Three steps right take the hero to column 18, and 20 HP is lost on the way.
        Assert.Equal(Hero.mMHP - 20, Hero.mHP);
        Step(Left, 6);                  //回復
        // Six steps left take the hero to column 12 and refill HP to its maximum.
        Assert.Equal(Hero.mMHP, Hero.mHP);

        Hero.mHP = 20;
        Step(Right, 6);
        // With 20 HP, the same six steps back right take the same 20 off and reach zero.
        Assert.Equal(0, Hero.mHP);
        Timer(10);
        // Ten timer passes at zero HP are not enough; the eleventh returns to the title with HP
        // refilled.
        Assert.False(Program.TitleScene);
        Timer();
        Assert.True(Program.TitleScene);
        Assert.False(Program.MapScene);
        Assert.Equal(Hero.mMHP, Hero.mHP);
    }

    [Fact]
    public void MapMenu_CursorSkillListControlsPageAndBackToTheTitle()
    {
        Press(Enter);
        Press(Space);
        Assert.True(Program.MapMenuScene);
        Press(Down);
        Press(Up);
        // Down then Up leaves the cursor on item 0, and Enter opens it.
        Press(Enter);
        Assert.True(Map.mMenuCom.ComList[0].Choose);
        Press(Down);                    //開いている間は動かない
        Press(Enter);
        Press(Down);
        Press(Enter);
        Assert.True(Map.mMenuCom.ComList[1].Choose);
        // Opening item 1 closes item 0.
        Assert.False(Map.mMenuCom.ComList[0].Choose);
        Press(Enter);
        Press(Space);
        Assert.False(Program.MapMenuScene);
        // Closing the menu puts the cursor back on item 0.
        Assert.Equal(0, Map.mMenuCom.ComIdx);

        Press(Space);
        Press(Down);
        Press(Down);
        // The third item returns to the title.
        Press(Enter);
        Assert.True(Program.TitleScene);
        Assert.False(Program.MapScene || Program.MapMenuScene);
    }

    [Fact]
    public void Encounter_OnMap1TheScreenFlashesThenTheBattleStartsWithEnemiesFromTheDataFiles()
    {
        Press(Enter);
        // The map is changed directly, so no walking is needed to reach map 1.
        MapEvent.MapChenge(1);
        Map.r = new Roll(0);            //1/10 の目
        Press(Up);
        Assert.True(Map.MeetEnemy);
        int flashes = 0;
        for (int i = 0; i < 20 && !Program.BattleScene; i++)
        {
            // Only ticks where the flash is lit are counted, so some lit frame must come before
            // the battle starts.
            if (MapEvent.MeetEnemy_FlashLit) flashes++;
            Tick();
        }
        Assert.True(flashes > 0);
        Assert.True(Program.BattleScene);
        Assert.False(Program.MapScene);

        Assert.InRange(Battle.mEnemy.Length, 1, 3);
        // There is one HP bar per enemy plus one for the hero.
        Assert.Equal(Battle.mEnemy.Length + 1, Battle.mHPBar.Length);
        Assert.All(Battle.mHPBar, b => Assert.Contains(b, Battle.mBattleDraw));
        foreach (Character e in Battle.mEnemy)
        {
            Assert.Contains(e, Battle.mBattleDraw);
            using (BinaryReader br = new BinaryReader(File.OpenRead(e.mName + "_ステータス.txt")))
            {
                // Each level's record is 16 bytes and starts with max HP; for example, a level 2
                // enemy's value is read at offset 16.
                br.BaseStream.Position = (e.mLV - 1) * 16;
                Assert.Equal(br.ReadInt32(), e.mMHP);
            }
        }
    }

    [Fact]
    public void BattleCommands_AttackTheChosenEnemyThenEscapeBackToTheMap()
    {
        StartBattle(2);
        BattleEvent.r = new Roll(0);    //敵の攻撃は 0
        Press(Enter);                   //通常攻撃
        Press(Down);                    //二体目
        Press(Enter);
        Assert.Equal(Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP);
        // Only the chosen second enemy is hit, and it loses exactly the hero's attack.
        Assert.Equal(Battle.mEnemy[1].mMHP - Hero.mAtk, Battle.mEnemy[1].mHP);
        EnemyTurn();

        Press(Down);
        Press(Down);
        Press(Down);
        // Escape is the fourth battle command, three presses below Attack.
        Press(Enter);                   //逃げる
        Assert.True(Result.Escape);
        for (int i = 0; i < 100 && !Program.MapScene; i++)
        {
            Tick();
            // After the battle scene ends, Enter is pressed on each tick to move the result
            // screens on until the map returns.
            if (!Program.BattleScene) Press(Enter);
        }
        Assert.True(Program.MapScene);
        Assert.False(Program.ResultScene || Result.Escape);
    }

    [Fact]
    public void EnemyTurn_TheEnemyHitsBackAndExplodesFor500WhenItsMpFills()
    {
        StartBattle(1);
        BattleEvent.r = new Roll(2);
        Character enemy = Battle.mEnemy[0];
        Press(Enter);
        Press(Enter);
        EnemyTurn();
        // The enemy's hit is the roll of 2 plus its attack.
        Assert.Equal(Hero.mMHP - (2 + enemy.mAtk), Hero.mHP);

        // Starting 15 below full, the enemy's MP fills when it is hit, and that triggers the
        // explosion.
        enemy.mMP = enemy.mMMP - 15;
        Press(Enter);
        Press(Enter);
        Assert.True(enemy.mExplosion);
        for (int i = 0; i < 40 && Hero.mHP > 0; i++) Tick();
        Assert.Equal(0, Hero.mHP);
        Assert.True(Result.Lose);

        Timer(11);                      //倒れたらタイトルへ、次の戦闘は普通に進む
        Assert.True(Program.TitleScene);
        Assert.False(Program.ResultScene || Result.Lose || BattleEvent.ReturnTitle);
        // Leaving the lost battle resets the draw list to three entries, so the next battle starts
        // from the same layout.
        Assert.Equal(3, Battle.mBattleDraw.Count);
        StartBattle(1);
        EnemyTurn();                    //倒れたときの点滅の残り
        Press(Enter);
        Press(Enter);
        Assert.Equal(Battle.mEnemy[0].mMHP - Hero.mAtk, Battle.mEnemy[0].mHP);
    }

    [Fact]
    public void Result_WinCountsExpUpLevelsUpAndEnterReturnsToTheMap()
    {
        Press(Enter);
        // The map and menu are painted before the level-up, so their Lv and MP areas can be
        // compared afterwards.
        Bitmap map = Paint();
        Press(Space);
        Bitmap menu = Paint();
        Press(Space);
        StartBattle(1);
        // The enemy's HP equals one attack, so a single hit wins.
        Battle.mEnemy[0].mHP = Hero.mAtk;
        // The hero is one exp short of level 2.
        Hero.mExp = LvExpList.NeedExp[1] - 1;
        int exp = ResultEvent.GetExp;
        Press(Enter);
        Press(Enter);
        Assert.True(Result.Win);
        for (int i = 0; i < 40 && Program.BattleScene; i++) Tick();
        Assert.True(Program.ResultScene);

        Press(Enter);                   //カーテンをすぐに開く
        Assert.True(Result.AfterResult);
        Tick();
        Assert.Equal(2, Hero.mLv);
        Assert.Equal(110, Hero.mMHP);
        Press(Enter);                   //残りの Exp を一度に
        // Reaching level 2 uses NeedExp[1], so the NeedExp[1] - 1 the hero had, plus exp, minus
        // NeedExp[1], leaves exp - 1.
        Assert.Equal(exp - 1, Hero.mExp);
        Tick();
        Press(Enter);
        Assert.True(Program.MapScene);
        Assert.False(Program.ResultScene || Result.Win);

        Assert.False(Same(map, Paint(), new Rectangle(325, 40, 45, 25)));   //ステータスバーの Lv
        Press(Space);
        Bitmap after = Paint();
        Assert.False(Same(menu, after, new Rectangle(480, 75, 120, 30)));   //メニューの Lv
        Assert.False(Same(menu, after, new Rectangle(690, 150, 130, 20)));  //メニューの MP
    }

    [Fact]
    public void Resize_ThePictureIsScaledToTheWindowKeepingItsShape()
    {
        game.ClientSize = new Size(450, 600);
        Bitmap bm = Paint();
        // A 3:2 picture scaled to a width of 450 is 300 tall and centred, so rows 150 to 449 are
        // drawn and rows 140 and 460 stay transparent.
        Assert.Equal(0, bm.GetPixel(5, 140).A);
        Assert.Equal(Color.White.ToArgb(), bm.GetPixel(5, 160).ToArgb());
        Assert.Equal(Color.White.ToArgb(), bm.GetPixel(440, 440).ToArgb());
        Assert.Equal(0, bm.GetPixel(5, 460).A);
    }
}

public class DataMakerTest
{
    [Fact]
    public void DataMaker_WritesTheThreeFilesThatShipWithTheGame()
    {
        string shipped = AppDomain.CurrentDomain.BaseDirectory;
        string here = Directory.GetCurrentDirectory();
        string empty = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(empty);
        try
        {
            Directory.SetCurrentDirectory(empty);
            // The empty folder is the working directory, so every file DataMaker writes lands
            // there and can be counted.
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(shipped, "DataMaker.exe"));
            string[] names = { "勇者_ステータス.txt", "エネミーリスト.txt", "スライム_ステータス.txt" };
            Assert.Equal(names.OrderBy(n => n), Directory.GetFiles(empty).Select(Path.GetFileName).OrderBy(n => n));
            foreach (string n in names)
                Assert.Equal(File.ReadAllBytes(Path.Combine(shipped, n)), File.ReadAllBytes(Path.Combine(empty, n)));
        }
        finally
        {
            // The working directory is restored and the temporary folder deleted even if an
            // assertion fails.
            Directory.SetCurrentDirectory(here);
            Directory.Delete(empty, true);
        }
    }
}
