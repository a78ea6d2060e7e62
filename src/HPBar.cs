/*
 * Draws one combatant's HP and MP gauges with their numbers, each scaled to a fixed width of 120
 * pixels. The constructor fixes the pixels-per-point scale from the maxima, and BarHPupdate reuses
 * that scale and resizes only the filled rectangles, so the maxima never change after
 * construction.
 */
using System.Drawing;

class HPBar : IDraw
{
    Rectangle mHPNumberRect;
    Rectangle mMHPRect;
    Rectangle mMMPRect;
    Rectangle mHPRect;
    Rectangle mMPRect;

    float BarHP;
    float BarMP;
    int MHP, MMP;
    int HP, MP;
    /// <summary>
    /// Pixels per point; the constructor divides 120 by the maximum.
    /// </summary>
    float mBarHP = 120f;
    float mBarMP = 120f;
    int mX;
    int mY;

    SolidBrush sbRed = new SolidBrush(Color.FromArgb(255, 255, 20, 20));
    SolidBrush sbBlue = new SolidBrush(Color.FromArgb(255, 60, 90, 255));
    SolidBrush sbGray = new SolidBrush(Color.FromArgb(255, 60, 60, 60));
    SolidBrush sbGreen = new SolidBrush(Color.FromArgb(255, 0, 230, 0));
    SolidBrush sbBlack = new SolidBrush(Color.Black);

    Font f10 = new Font("Yu Gothic UI", 10);
    Font f11 = new Font("Yu Gothic UI", 11);
    Font f12 = new Font("Yu Gothic UI", 12);
    /// <summary>
    /// Set to 0 to hide the whole bar; draw does nothing unless this is 1.
    /// </summary>
    public int Image_S = 1;

    public HPBar(int x, int y, int mhp, int hp, int mmp, int mp)
    {
        HP = hp;
        MP = mp;
        MHP = mhp;
        MMP = mmp;
        mX = x;
        mY = y;
        mBarHP /= MHP;
        mBarMP /= MMP;
        // Example: MHP 100 and HP 40 give a scale of 1.2 and an HP bar 48 pixels wide after
        // truncation.
        BarHP = mBarHP * HP;
        BarMP = mBarMP * MP;
        mHPNumberRect = new Rectangle(mX, mY - 23, 120, 30);
        mMHPRect = new Rectangle(mX, mY, 120, 10);
        mMMPRect = new Rectangle(mX, mY + 11, 120, 4);
        mHPRect = new Rectangle(mX, mY, (int)BarHP, 10);
        mMPRect = new Rectangle(mX, mY + 11, (int)BarMP, 4);
    }

    public void BarHPupdate(int hp, int mp)
    {
        HP = hp;
        MP = mp;
        BarHP = mBarHP * HP;
        BarMP = mBarMP * MP;
        mHPRect = new Rectangle(mX, mY, (int)BarHP, 10);
        mMPRect = new Rectangle(mX, mY + 11, (int)BarMP, 4);
    }

    public void draw(Graphics g)
    {
        if (!Program.TitleScene && Image_S == 1)
        {
            g.DrawString("HP", f12, sbBlack, mX, mY - 33);
            g.DrawString("MP", f10, sbBlack, mX + 1, mY - 18);
            // A black frame one pixel larger on each side, plus a black line at y+10 between the
            // 10-pixel HP bar and the 4-pixel MP bar.
            g.FillRectangle(sbBlack, mX - 1, mY - 1, 122, 17);
            g.FillRectangle(sbBlack, mX, mY + 10, 120, 1);


            // The full red and gray tracks are drawn first, so the green and blue current values
            // cover them and the missing part shows through.
            g.FillRectangle(sbRed, mMHPRect);
            g.FillRectangle(sbGray, mMMPRect);
            g.FillRectangle(sbGreen, mHPRect);
            g.FillRectangle(sbBlue, mMPRect);
            g.DrawString(HP.ToString() + "/" + MHP.ToString(), f12, sbBlack, mX + 30, mY - 33);
            g.DrawString(MP.ToString(), f10, sbBlack, mX + 30, mY - 18);
        }
    }
}
