/*
 * Draws a battle HP and MP gauge with numeric readouts at a fixed anchor point. The constructor
 * turns the 120-pixel bar width into pixels per point from the maxima and builds the fill
 * rectangles. BarHPupdate rebuilds only the current-value rectangles with that same scale, and
 * draw paints everything on each call.
 */
using System.Drawing;
class HPBar : IDraw
{
    private SolidBrush sbRed = new SolidBrush(Color.FromArgb(255, 255, 20, 20));
    private SolidBrush sbBlue = new SolidBrush(Color.FromArgb(255, 60, 90, 255));
    private SolidBrush sbGray = new SolidBrush(Color.FromArgb(255, 60, 60, 60));
    private SolidBrush sbGreen = new SolidBrush(Color.FromArgb(255, 0, 230, 0));
    private SolidBrush sbBlack = new SolidBrush(Color.Black);

    private Font f10 = new Font("Yu Gothic UI",10);
    private Font f11 = new Font("Yu Gothic UI",11);
    private Font f12 = new Font("Yu Gothic UI",12);
    private Rectangle mHPNumberRect;
    private Rectangle mMHPRect;
    /// <summary>
    /// Starts as the full bar width and is divided by MHP in the constructor, becoming pixels per
    /// HP point; for MHP 200 that is 0.6, so 150 HP fills 90 pixels.
    /// </summary>
    private float mBarHP = 120;
    private Rectangle mMMPRect;
    private Rectangle mHPRect;
    private float mBarMP = 120;
    private Rectangle mMPRect;

    private float BarHP;
    private float BarMP;
    private int MHP;
    private int MMP;
    private int HP;
    private int MP;

    /// <summary>
    /// draw paints nothing unless this equals 1 and the title scene is off.
    /// </summary>
    public int Image_S = 1;

    private int mX;
    private int mY;

    public HPBar(int x, int y, int mhp, int hp, int mmp, int mp)
    {
        this.HP = hp;
        this.MP = mp;
        this.MHP = mhp;
        this.MMP = mmp;
        this.mX = x;
        this.mY = y;
        this.mBarHP /= MHP;
        this.mBarMP /= MMP;
        this.BarHP = mBarHP * HP;
        this.BarMP = mBarMP * MP;

        this.mHPNumberRect = new Rectangle(mX, mY - 23, 120, 30);


        this.mMHPRect = new Rectangle(this.mX, mY, 120, 10);
        this.mMMPRect = new Rectangle(this.mX, mY + 11, 120, 4);
        this.mHPRect = new Rectangle(this.mX, mY, (int)BarHP, 10);
        this.mMPRect = new Rectangle(this.mX, mY + 11, (int)BarMP, 4);



    }


    /// <summary>
    /// Maximum values are not taken here, so the scale fixed at construction stays in use; a
    /// different maximum needs a new HPBar.
    /// </summary>
    public void BarHPupdate(int hp, int mp)
    {
        this.HP = hp;
        this.MP = mp;
        this.BarHP = mBarHP * HP;
        this.BarMP = mBarMP * MP;

        this.mHPRect = new Rectangle(this.mX, mY, (int)BarHP, 10);
        this.mMPRect = new Rectangle(this.mX, mY + 11, (int)BarMP, 4);
     }


    public void draw(Graphics g)
    {
        if (Program.TitleScene == false && this.Image_S == 1)
        {
            g.DrawString("HP", f12, sbBlack, this.mX, this.mY - 33);
            g.DrawString("MP", f10, sbBlack, this.mX + 1, this.mY - 18);

            // The black block one pixel larger on each side forms the border, and the one-pixel
            // strip at mY + 10 separates the HP bar from the MP bar.
            g.FillRectangle(sbBlack, this.mX - 1, this.mY - 1, 122, 17);



            g.FillRectangle(sbBlack, this.mX, this.mY + 10, 120, 1);
            // Full-length red and gray backs go first, so the green and blue current values drawn
            // over them leave the missing part visible.
            g.FillRectangle(sbRed, mMHPRect);
            g.FillRectangle(sbGray, mMMPRect);
            g.FillRectangle(sbGreen, mHPRect);
            g.FillRectangle(sbBlue, mMPRect);

            g.DrawString( HP.ToString() + "/" + MHP.ToString() , f12, sbBlack, this.mX + 30, this.mY - 33);
            g.DrawString( MP.ToString(), f10, sbBlack, this.mX + 30, this.mY - 18);
        }
    }

}
