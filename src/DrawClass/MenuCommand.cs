/*
 * Draws the map menu: a command list with a cursor, a player status panel and, depending on which
 * command's Choose flag is set, a skill list or a controls help window. CommandList pairs text
 * with a flag whose meaning depends on the list it is in: the selected command, an all-target
 * skill, or extra line spacing. Choosing the last command switches back to the title inside draw
 * itself, so the switch happens on the next paint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

public class CommandList
{
	public string Word;
	public bool Choose;
	public CommandList(string word,bool choose)
	{
		Word = word;
		Choose = choose;
	}
}
public class MenuCommand : IDraw
{
	//Brush
	SolidBrush sbBlack = new SolidBrush(Color.Black);
	SolidBrush sbWhite = new SolidBrush(Color.White);
	SolidBrush sbGreen = new SolidBrush(Color.FromArgb(255,120,200,50));
	SolidBrush sbBlue = new SolidBrush(Color.FromArgb(255,100,100,200));
	//Pen
	Pen p = new Pen(Color.White,4);
	//Font
	Font f12 = new Font("Yu Gothic UI",12);
	Font f16 = new Font("Yu Gothic UI",16);
	Font f20 = new Font("Yu Gothic UI",20);
    private Bitmap Icon_BM;
	public int ComIdx = 0;
	//選択マーク
	public string ComMark = "▶";
	public CommandList[] GetSkillList;
	//コマンドのリスト
	public CommandList[] ComList = new CommandList[]
		{
			new CommandList("取得済みスキル一覧",false),
			new CommandList("操作方法",false),
			new CommandList("タイトルに戻る",false)
		};
	//操作方法の欄のリスト
	public CommandList[] OperationLeft = new CommandList[]
		{
			new CommandList("↑",true),
			new CommandList("→",false),
			new CommandList("↓",true),
			new CommandList("←",false),
			new CommandList("Z",false),
			new CommandList("Shift",false)
		};
	public CommandList[] OperationRight = new CommandList[]
		{
			new CommandList("マップ上のキャラを上に動かします",true),
			new CommandList("コマンドの上下移動にも使用します",false),
			new CommandList("マップ上のキャラを右に動かします",false),
			new CommandList("マップ上のキャラを下に動かします",true),
			new CommandList("コマンドの上下移動にも使用します",false),
			new CommandList("マップ上のキャラを左に動かします",false),
			new CommandList("メニューを開いたり閉じたりします",false),
			new CommandList("キャラの移動速度を変更できます",false)
		};
	public MenuCommand()
	{
		//SetLineJoin = Round
		p.LineJoin = LineJoin.Round;
        Icon_BM = new Bitmap("charaIcon.png");
		//Get Skill Name
		GetSkillList = new CommandList[SkillList.SkillNumberList.Length];
		for(int i = 0; i < GetSkillList.Length; i++)
		{
			GetSkillList[i] = new CommandList(SkillList.SkillNumberList[i].Name,SkillList.SkillNumberList[i].All);
		}
	}
	//不透明黒四角、白線をx,y,width,heightで表示
	private void drawWindow(Graphics g,int x,int y,int width,int height)
	{
		g.FillRectangle(sbBlack,x,y,width,height);
		g.DrawRectangle(p,x+5,y+5,width-10,height-10);
	}
	/// <summary>
	/// Rows are 25 px apart. The 12-pt mark is drawn 5 px lower than the 16-pt text so that it
	/// lines up with row ComIdx.
	/// </summary>
	private void drawWindow(Graphics g,int x,int y,int width,int height,CommandList[] comlist)
	{
		g.FillRectangle(sbBlack,x,y,width,height);
		g.DrawRectangle(p,x+5,y+5,width-10,height-10);
		g.DrawString(ComMark,f12,sbWhite,x+10,ComIdx*25+y+15);
		for(int i = 0; i < comlist.Length; i++)
		{
			g.DrawString(comlist[i].Word,f16,sbWhite,x+10+20,i*25+y+10);
		}
	}
	
	//描画
	public void draw(Graphics g)
	{
		drawWindow(g,75,30,250,550,ComList);
		drawWindow(g,335,30,500,550);
		//Player Icon
		for(int i = 0; i < 4; i++)
		{
			g.DrawImage(Icon_BM,355,47+i*130);
		}
		//記入欄
		g.DrawString("Player",f20,sbWhite,480,40);
		g.DrawString("Lv: "+ Chara.Charas[0].mLv.ToString(),f16,sbWhite,480,75);
		// The bars have a fixed length, and only the text shows the values.
		g.FillRectangle(sbGreen,485,125,330,25);
		g.FillRectangle(sbBlue,485,150,330,20);
		SizeF size_hp = g.MeasureString(Chara.Charas[0].mHP.ToString()+" / "+ Chara.Charas[0].mMHP.ToString(),f12);
		SizeF size_mp = g.MeasureString(Chara.Charas[0].mMP.ToString()+" / "+ Chara.Charas[0].mMMP.ToString(),f12);
		g.DrawString(Chara.Charas[0].mHP.ToString()+" / "+ Chara.Charas[0].mMHP.ToString(),f12,sbWhite,700,125+(12-size_hp.Height/2));
		g.DrawString(Chara.Charas[0].mMP.ToString()+" / "+ Chara.Charas[0].mMMP.ToString(),f12,sbWhite,700,150+(12-size_hp.Height/2));
		if(ComList[0].Choose)
		{
			drawWindow(g,175,100,550,400);
			for(int i = 0; i < GetSkillList.Length; i++)
			{
				g.DrawString(GetSkillList[i].Word,f16,sbWhite,195,120+i*25);
				if(GetSkillList[i].Choose)
				{
					g.DrawString("（全）",f16,sbWhite,400,120+i*25);
				}
				else
				{
					g.DrawString("（単）",f16,sbWhite,400,120+i*25);
				}
			}
		}
		else if(ComList[1].Choose)
		{
			drawWindow(g,250,140,400,320);
			int height = 20;
			// Keys marked true head two-line descriptions, so they get 15 px before them and 55 px
			// after to sit between both lines. For example, ↑ is drawn at 170, between its lines
			// at 155 and 185.
			for(int i = 0; i < OperationLeft.Length; i++)
			{
				if(!OperationLeft[i].Choose)
				{
					g.DrawString(OperationLeft[i].Word,f16,sbWhite,270,135+height);
					height += 40;
				}
				else
				{
					height += 15;
					g.DrawString(OperationLeft[i].Word,f16,sbWhite,270,135+height);
					height += 55;
				}
			}
			height = 20;
			for(int i = 0; i < OperationRight.Length; i++)
			{
				g.DrawString(OperationRight[i].Word,f16,sbWhite,325,135+height);
				// A true flag marks a line that is followed by its continuation, so only 30 px is
				// added instead of 40.
				if(OperationRight[i].Choose)
				{
					height += 30;
				}
				else
				{
					height += 40;	
				}
			}
		}
		else if(ComList[ComList.Length-1].Choose)
		{
			// Resets the cursor, leaves the menu and map scenes, swaps the map music for looping
			// title music, and clears the flag so that this runs only once. ComList[2] is the last
			// of the three commands.
			ComIdx = 0;
			Program.MapMenuScene = false;
            Program.MapScene = false;
			Program.MapMP[Map.MapIdx].StopMP();
			Program.TitleMP.RoopPlayMP();
            Program.TitleScene = true;
            ComList[2].Choose = false;
		}
	}
}
