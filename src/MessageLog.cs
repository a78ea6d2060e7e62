/*
 * Draws the command window, the list of living enemies, the skill popup and every cursor, and
 * rebuilds enemyidx on every frame. Menu state is split between static flags shared with KeyAction
 * and TimerProgram and instance fields reached through Battle.mMessageLog, so KeyAction's target
 * indexes refer to the list as it was last drawn.
 */
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Drawing2D;

class MessageLog : IDraw
{
    SolidBrush sb = new SolidBrush(Color.Black);
    SolidBrush sbWhite = new SolidBrush(Color.White);
    Pen p = new Pen(Color.White, 4);
    Font[] f = { new Font("Yu Gothic UI", 14), new Font("Yu Gothic UI", 18) };

    public static bool mSkillChoice = false;
    /// <summary>
    /// 0 to 2 are skills, 3 is the quit row, and -1 marks a plain attack.
    /// </summary>
    public int mSkillIdx = 0;
    public static bool mEnemyChoice = false;
    public int mEnemyIdx = 0;
    public List<int> enemyidx = new List<int>();
    /// <summary>
    /// Up and Down move a single true flag among these four, in menu order.
    /// </summary>
    public static bool mAttack = true;
    public static bool mSkill = false;
    public static bool mDefense = false;
    public static bool mEscape = false;
    /// <summary>
    /// Cursor height is 393 plus 30 per row, matching rows drawn from 390.
    /// </summary>
    public static int mMark_Y = 393;
    public static string mMark = "▶";
    public static string mMark_SkillChoice = "▶";
    public int mMark_SkillChoice_Y = 293;
    public static string mMark_EnemyChoice = "▶";
    public int mMark_EnemyChoice_Y = 393;

    /// <summary>
    /// The row order matches the flags above; the leading full-width space leaves room for the
    /// cursor, which is drawn at the same x of 70.
    /// </summary>
    static string[] sCommand = { "　通常攻撃", "　スキル", "　防御", "　逃げる" };

    public MessageLog()
    {
        p.LineJoin = LineJoin.Round;
    }

    void drawWindow(Graphics g, int x, int y, int width, int height)
    {
        g.FillRectangle(sb, x, y, width, height);
        g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);
    }

    void drawWindow(Graphics g, int x, int y, int width, int height, string[]cmd)
    {
        drawWindow(g, x, y, width, height);

        for (int i = 0; i < cmd.Length; i++)
        {
            g.DrawString(cmd[i], f[1], sbWhite, x + 20, (y + 10) + i * 30);
        }
    }

    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            drawWindow(g, 50, 380, 205, 200, sCommand);
            drawWindow(g, 260, 380, 590, 200);

            g.DrawString(mMark, f[0], sbWhite, 70, mMark_Y);

            // Clears the list back to front, then refills it with slots whose HP is above zero.
            // Example: with enemy 1 dead out of three, enemyidx becomes {0, 2}, drawn at 390 and
            // 420.
            for (int i = enemyidx.Count - 1; i >= 0; i--)
            {
                enemyidx.Remove(enemyidx[i]);
            }

            for (int i = 0; i < Battle.mEnemy.Length; i++)
            {
                if (Battle.mEnemy[i].mHP > 0)
                {
                    enemyidx.Add(i);
                }
            }

            for (int i = 0; i < enemyidx.Count; i++)
            {
                g.DrawString(Battle.mEnemy[enemyidx[i]].mName, f[1], sbWhite, 320, (i * 30) + 390);
                g.DrawString("Lv." + Battle.mEnemy[enemyidx[i]].mLV, f[1], sbWhite, 520, (i * 30) + 390);
            }

            // The popup is drawn after the enemy list so it covers it; each cost/MP label is
            // right-aligned to x 550 by measuring its width.
            if (mSkillChoice == true && mEnemyChoice == false)
            {
                drawWindow(g, 220, 280, 350, 200);
                g.DrawString(mMark_SkillChoice, f[0], sbWhite, 240, mMark_SkillChoice_Y);
                for (int i = 0; i < 3; i++)
                {
                    g.DrawString("　" + SkillList.SkillNumberList[i].Name, f[1], sbWhite, 240, (i * 30) + 290);
                    string s = SkillList.SkillNumberList[i].PullMP.ToString() + "/" + Battle.mPlayer.mMP.ToString();
                    SizeF sf = g.MeasureString(s, f[0]);
                    g.DrawString(s, f[0], sbWhite, 550 - sf.Width, (i * 30) + 295);
                }
                // Row 3 of the popup, at 3 × 30 + 290, is the quit row.
                g.DrawString("　やめる", f[1], sbWhite, 240, 380);
            }

            if (mEnemyChoice)
            {
                g.DrawString(mMark_EnemyChoice, f[0], sbWhite, 290, mMark_EnemyChoice_Y);
            }
        }
    }
}
