/*
 * Draws the player's HP gauge: a frame image, a slanted polygon whose length follows current HP,
 * and the name, HP, max HP and level as text. All the bar state is static, so the constructor must
 * run before the static Update, which rescales the bar and picks its colour; a new StatusBar
 * resets that state for every caller.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

public class StatusBar : IDraw
{
	//White Color to SolidBrush
	static SolidBrush sbWhite = new SolidBrush(Color.White);
	static SolidBrush sbGreen = new SolidBrush(Color.FromArgb(230,120,200,50));
	static SolidBrush sbOrange = new SolidBrush(Color.FromArgb(230,230,190,30));
	static SolidBrush sbRed = new SolidBrush(Color.FromArgb(230,255,20,5));
	//HP Bar SolidBrush
	static SolidBrush sbHP;
    private Bitmap Flame_BM;
    private static Point[] point;
    private static float HPBar_X = 238;
    private static float HPBar_Division_X;
    private static int MHP;
    private static int HP;
    private Font f10 = new Font("Franklin Gothic",10);
	public StatusBar(int hp, int mhp)
	{
		HPBar_X = 238;
		Flame_BM = new Bitmap("Flame.png");
		MHP = mhp;
		HP = hp;
		point = new Point[6];
		point[0] = new Point(104,23);
		point[1] = new Point((int)HPBar_X+104+6,23);
		point[2] = new Point((int)HPBar_X+104+3,27);
		point[3] = new Point((int)HPBar_X+104-111,28);
		point[4] = new Point((int)HPBar_X+104-114,34);
		point[5] = new Point(104,35);
		// This is pixels per HP, 238 divided by mhp; for example, an mhp of 100 gives 2.38.
		HPBar_Division_X = HPBar_X/MHP;
		HPBar_X = HPBar_Division_X*HP;
		Update(HP);
	}
	//状態の更新
	//HPによって色を分けます
	//左右方向に動かします
	public static void Update(int hp)
	{
		HP = hp;
		HPBar_X = HPBar_Division_X*HP;
		// The thresholds are in pixels. At 2.38 px per HP, HP 50 gives 119 (green), HP 20 gives
		// 47.6 (orange) and HP 15 gives 35.7 (red).
		if(HPBar_X >= 119)
		{
			sbHP = sbGreen;
		}
		else if(HPBar_X > 37.2)
		{
			sbHP = sbOrange;
		}
		else
		{
			sbHP = sbRed;
		}
		point[1] = new Point((int)HPBar_X+74+30+6,23);
		point[2] = new Point((int)HPBar_X+74+30+3,28);
		point[3] = new Point(231,28);
		point[4] = new Point(228,34);
		// Below 124 px the stepped outline becomes a plain slanted bar. Below 1.5 px it shrinks to
		// a triangle; for example, 1 px puts its tip at (109,23).
		if(HPBar_X < 1.5)
		{
			point[1] = new Point((int)(HPBar_X*4)+75+30,23);
			point[2] = new Point(104,24+(int)(HPBar_X*8));
			point[3] = point[5];
			point[4] = point[5];
		}
		else if(HPBar_X < 124)
		{
			point[1] = new Point((int)HPBar_X + 74 +30+6,23);
			point[2] = point[1];
			point[3] = point[1];
			point[4] = new Point((int)HPBar_X + 74 +30,34);
		}
	}
	/// <summary>
	/// The polygon coordinates are absolute, and the 74 + 30 in Update matches the x of 30 that
	/// draw passes.
	/// </summary>
	private void Bar(Graphics g,int x,int y,string name,int lv)
	{
        if(HPBar_X < 124)
        {
            g.FillRectangle(sbHP, (int)HPBar_X + 74 +x, 34, 1, 1);
        }
        g.DrawImage(Flame_BM, x, y);
		g.FillPolygon(sbHP, point, FillMode.Alternate);
		string str1 = name;
		string str2 = HP.ToString();
		string str3 = "/";
		string str4 = MHP.ToString();
		string str5 = "Lv:" + lv;
		SizeF size1 = g.MeasureString(str1, f10);
		SizeF size2 = g.MeasureString(str2, f10);
		SizeF size3 = g.MeasureString(str3, f10);
		SizeF size4 = g.MeasureString(str4, f10);
		SizeF size5 = g.MeasureString(str5, f10);
		g.DrawString(name, f10, sbWhite,x+20+(26-size1.Width/2),y+(20-size1.Height/2));
        // HP is right-aligned to x+245 and max HP to x+286, with the slash centred between them.
        g.DrawString(str2, f10, sbWhite,x+208+37-(int)size2.Width,y+30+(11-(int)size2.Height/2));
        g.DrawString(str3, f10, sbWhite,x+208+(42-size3.Width/2),y+30+(11-(int)size3.Height/2));
        g.DrawString(str4, f10, sbWhite,x+291-5-(int)size4.Width,y+30+(11-(int)size4.Height/2));
        g.DrawString(str5, f10, sbWhite,x+293+(20-(int)size5.Width/2),y+30+(11-(int)size5.Height/2));
	}

	public void draw(Graphics g)
	{
		Bar(g,30,10,"Player",Chara.Charas[0].mLv);
	}
}
