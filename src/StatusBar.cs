using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Shows the HP that the player carried out of the last battle, in a window drawn like the
/// battle's command window.
/// </summary>
class StatusBar : IDraw
{
    static int mHP;
    SolidBrush sb = new SolidBrush(Color.Black);
    SolidBrush sbWhite = new SolidBrush(Color.White);
    Pen p = new Pen(Color.White, 4);
    Font f = new Font("Yu Gothic UI", 18);

    public StatusBar()
    {
        p.LineJoin = LineJoin.Round;
    }

    public static void Update(int hp)
    {
        mHP = hp;
    }

    public void draw(Graphics g)
    {
        g.FillRectangle(sb, 50, 20, 250, 60);
        g.DrawRectangle(p, 55, 25, 240, 50);
        g.DrawString("HP " + mHP + "/" + Battle.mPlayer.mMHP, f, sbWhite, 75, 32);
    }
}
