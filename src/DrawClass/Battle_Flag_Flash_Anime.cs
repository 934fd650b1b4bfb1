/*
 * Covers the whole window in white on every draw call made while MapEvent.MeetEnemy_FlashLit is
 * set.
 */
using System.Drawing;

public class Battle_Flag_Flash_Anime : IDraw
{
	//White Color to SolidBrush
	SolidBrush sbWhite = new SolidBrush(Color.White);
	public Battle_Flag_Flash_Anime(){}
	public void draw(Graphics g)
    {
		if(MapEvent.MeetEnemy_FlashLit) {
			//Flash
			g.FillRectangle(sbWhite,0,0,Program.WIDTH,Program.HEIGHT);
		}
	}
}
