/*
 * Slices one row of a tile sheet into square tiles and paints the visible part of the current map
 * layer with them. Map_xF and Map_yF are pixel scroll offsets. While either is nonzero, the tile
 * origin stays latched. One extra tile is drawn beyond each edge that is not the map border, so
 * scrolling shows no gaps.
 */
using System.Collections.Generic;
using System.Drawing;


public class MapImage : IDraw
{
    static public int Map_X = 0;
    static public int Map_Y = 0;
    static public int Map_x = 0;
    static public int Map_y = 0;
    static public int _Map_x = 0;
    static public int _Map_y = 0;
    static public int Map_xF = 0;
    static public int Map_yF = 0;
    private List<byte[,]> Map_Resource;
    private Bitmap[] Map_BM;
    private int BM_Idx;
    private int TileSize;
    private int WIDTH;
    private int HEIGHT;
	public MapImage(int tilesize, int width, int height, List<byte[,]> map_resource, int bm_idx)
    {
        TileSize = tilesize;
        WIDTH = width;
        HEIGHT = height;
        Map_Resource = map_resource;
        BM_Idx = bm_idx;
        Bitmap mpbm = new Bitmap(@"map_tile.png");
        Map_BM = new Bitmap[mpbm.Width/TileSize];
        for (int i = 0; i < Map_BM.Length; i++)
        {
			// Row bm_idx of the sheet supplies the tiles, and tile i is taken from column i.
			Map_BM[i] = mpbm.Clone(new Rectangle(TileSize*i,TileSize*bm_idx,TileSize,TileSize),mpbm.PixelFormat);
        }
    }
    public void draw(Graphics g)
    {
    	if(Map_xF == 0 && Map_yF == 0){
    		_Map_x = Map_x;
    		_Map_y = Map_y;
    	}
		int init_y; int finish_y; int init_x; int finish_x;
		init_y = 0; finish_y = 0; init_x = 0; finish_x = 0;
		if(_Map_x > 0) { init_x = -1; }
		if(_Map_x < MapResource.Map_WIDTH[Map.MapIdx] - Map.WIDTH/Map.TileSize) { finish_x = 1; }
		if(_Map_y > 0) { init_y = -1; }
		if(_Map_y < MapResource.Map_HEIGHT[Map.MapIdx] - Map.HEIGHT/Map.TileSize) { finish_y = 1; }
		// For example, with a width of 800 and tiles of 32, columns run from -1 to 25 when neither
		// map edge is reached.
		for (int y = init_y; y < HEIGHT / TileSize + finish_y; y++)
		{
			for (int x = init_x; x < WIDTH / TileSize + finish_x; x++)
			{
				Map_Y = y + _Map_y; Map_X = x + _Map_x;
				if (BM_Idx != 1)
				{
					g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X]], x * TileSize + Map_xF, y * TileSize + Map_yF);
				}
				else
				{
					// Layer 1 treats 0 as empty and stores every other tile shifted by one, so a
					// value of 3 draws tile 2.
					if (Map_Resource[Map.MapIdx][Map_Y, Map_X] != 0)
					{
						g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X]-1], x * TileSize + Map_xF, y * TileSize + Map_yF);
					}
				}
			}
		}
    }
}
