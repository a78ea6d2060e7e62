/*
 * Fills the 900 by 600 battle area with the first shared bitmap as the background.
 */
using System.Drawing;

class BackImage : IDraw
{
    public void draw(Graphics g)
    {
        g.DrawImage(Resource.bm[0], 0, 0, 900, 600);
    }
}
