/*
 * Shows the battle's outcome text from static flags that Character.Damage and KeyAction set and
 * TimerProgram clears. Win is checked before Lose, and Lose before Escape. While a result shows,
 * it stops the cursor blink and keeps the main cursor visible.
 */
using System.Drawing;

class Result : IDraw
{
    Font[] f = { new Font("Yu Gothic UI", 36), new Font("Yu Gothic UI", 64) };
    public static bool Win = false, Lose = false, Escape = false;

    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            if (Win)
            {
                g.DrawString("Win!", f[1], Resource.sb[0], 350, 200);
                TimerProgram.mMarkAnime = false;
                MessageLog.mMark = "▶";
            }
            else if (Lose)
            {
                g.DrawString("Lose", f[1], Resource.sb[0], 350, 200);
                TimerProgram.mMarkAnime = false;
                MessageLog.mMark = "▶";
            }
            else if (Escape)
            {
                g.DrawString("あなたは逃げました。", f[0], Resource.sb[0], 120, 50);
                TimerProgram.mMarkAnime = false;
                MessageLog.mMark = "▶";
            }
        }
    }
}
