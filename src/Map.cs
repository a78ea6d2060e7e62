using System.Drawing;

/// <summary>
/// Where a won or escaped battle goes. A plain field with the status bar; Enter starts the next
/// battle.
/// </summary>
class Map : IDraw
{
    public static int HP;
    SolidBrush sbField = new SolidBrush(Color.FromArgb(255, 90, 160, 70));
    StatusBar mStatusBar = new StatusBar();

    public void draw(Graphics g)
    {
        g.FillRectangle(sbField, 0, 0, 900, 600);
        mStatusBar.draw(g);
    }
}
