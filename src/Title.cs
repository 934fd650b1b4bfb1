/*
 * Shows a title screen and moves to the map scene when Return is pressed. Title keeps a list of
 * IDraw items and paints them in order; it starts with TitleImage, which fills the window white
 * and centres a prompt.
 */
using System.Collections.Generic;
using System.Drawing;

public class Title
{
    public List<IDraw> mTitleDraw = new List<IDraw>();
    TitleImage mTitleImage = new TitleImage();
    public Title()
    {
        mTitleDraw.Add(mTitleImage);
    }
	public void KeyDown()
    {
        // Only a key state of exactly 1 starts the game. The title music stops, and the current
        // map's music loops.
        if(Program.mDownKey[(int)DIK_KEYS.RETURN] != 1) { return; }
        Program.EndTitleMP.PlayMP();
        Program.TitleMP.StopMP();
        Program.TitleScene = false;
        Program.MapScene = true;
        Program.MapMP[Map.MapIdx].RoopPlayMP();
    }
    public void Paint(Graphics g)
    {
        foreach (IDraw draw in mTitleDraw)
        {
            draw.draw(g);
        }
    }
}

public class TitleImage : IDraw
{
    SolidBrush sbWhite = new SolidBrush(Color.White);
    SolidBrush sbBlack = new SolidBrush(Color.Black);
    Font f = new Font("Yu Gothic UI",20);
    public TitleImage()
    { }
    public void draw(Graphics g)
    {
        g.FillRectangle(sbWhite,0,0,Program.WIDTH,Program.HEIGHT);
        string str = "ゲームを開始するにはキーを押してください";
        SizeF size = g.MeasureString(str,f);
        g.DrawString(str,f,sbBlack,450 - size.Width/2,300 - size.Height/2);
    }
}
