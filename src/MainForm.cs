using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The game window. The timer runs the battle, Paint draws the current scene and the keys go to
/// the scene that is on.
/// </summary>
class MainForm : Form
{
    Timer mTimer = new Timer();
    KeyAction mKeyAction = new KeyAction();
    Map mMap = new Map();
    StringFormat mCenter = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

    public MainForm()
    {
        ClientSize = new Size(900, 600);
        DoubleBuffered = true;
        Paint += MainForm_Paint;
        KeyDown += MainForm_KeyDown;
        mTimer.Interval = 100;
        mTimer.Tick += Timer_Tick;
        mTimer.Start();
    }

    internal void Timer_Tick(object sender, EventArgs e)
    {
        if (Program.BattleScene)
        {
            TimerProgram.Timer_Tick();
        }
        Invalidate();
    }

    internal void MainForm_Paint(object sender, PaintEventArgs e)
    {
        if (Program.MapScene)
        {
            mMap.draw(e.Graphics);
            return;
        }

        foreach (IDraw d in Battle.mBattleDraw)
        {
            d.draw(e.Graphics);
        }

        // The start prompt: a black shadow under a green plate.
        if (Program.TitleScene)
        {
            e.Graphics.FillRectangle(Resource.sb[0], Resource.Rect[0]);
            e.Graphics.FillRectangle(Resource.sb[3], Resource.Rect[1]);
            e.Graphics.DrawString("PRESS ENTER", Resource.f[0], Resource.sb[1], Resource.Rect[1], mCenter);
        }
    }

    /// <summary>
    /// In a battle the keys act only on the player's turn and while no result is pending.
    /// </summary>
    internal void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (Program.TitleScene || Program.MapScene)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Battle.Start();
            }
        }
        else if (Program.BattleScene && Battle.PlayerTurn && !TimerProgram.mReturnTitle)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    mKeyAction.UpAct();
                    break;
                case Keys.Down:
                    mKeyAction.DownAct();
                    break;
                case Keys.Enter:
                    mKeyAction.EnterAct();
                    break;
            }
        }
        Invalidate();
    }
}
