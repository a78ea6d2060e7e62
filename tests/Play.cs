using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Drives the game as the window does: a key or a timer tick, then a repaint (MessageLog rebuilds
/// its list of live targets while it draws). The game's state is static, so each test starts from
/// the state a new game has.
/// </summary>
class Play : IDisposable
{
    static readonly int PlayerX = Battle.mPlayer.X, PlayerY = Battle.mPlayer.Y;
    public MainForm Form = new MainForm();
    Bitmap mScreen = new Bitmap(900, 600);

    public Play()
    {
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        Program.TitleScene = true;
        Program.MapScene = Program.BattleScene = false;
        Battle.mBattleDraw.RemoveRange(2, Battle.mBattleDraw.Count - 4);
        Battle.PlayerTurn = true;
        Battle.PlayerAttack = Battle.EndTurn = false;
        Character p = Battle.mPlayer;
        p.mHP = p.mMHP;
        p.mMP = p.mMMP;
        p.X = PlayerX;
        p.Y = PlayerY;
        p.Image_S = 1;
        p.mDefense = false;
        p.DefenseTurn = 0;
        Result.Win = Result.Lose = Result.Escape = false;
        TimerProgram.tm_MarkBlink = TimerProgram.tm_EnemyAction = TimerProgram.tm_PlayerAttack = TimerProgram.tm_EnemyReturn = TimerProgram.tm_ReturnTitle = 0;
        TimerProgram.tm_EnemyFlash = TimerProgram.tm_PlayerFlash = 2;
        TimerProgram.MarkNumber = TimerProgram.mEnemyFlashNumber = TimerProgram.mPlayerFlashNumber = 0;
        TimerProgram.mEnemyFlashAnime = TimerProgram.mPlayerFlashAnime = TimerProgram.mAttackAnime = false;
        TimerProgram.mAttackAnimeEnemy = TimerProgram.mReturnTitle = false;
        TimerProgram.mMarkAnime = true;
        MessageLog.mSkillChoice = MessageLog.mEnemyChoice = false;
        MessageLog.mAttack = true;
        MessageLog.mSkill = MessageLog.mDefense = MessageLog.mEscape = false;
        MessageLog.mMark_Y = 393;
        Battle.mMessageLog.mSkillIdx = Battle.mMessageLog.mEnemyIdx = 0;
        Battle.mMessageLog.mMark_SkillChoice_Y = 293;
        Battle.mMessageLog.mMark_EnemyChoice_Y = 393;
        KeyAction.EnemyArrayNumber = 0;
    }

    /// <summary>
    /// Enter on the title until the random start gives n enemies.
    /// </summary>
    public void StartBattle(int n)
    {
        Key(Keys.Enter);
        while (Battle.mEnemy.Length != n)
        {
            Battle.mBattleDraw.RemoveRange(2, Battle.mEnemy.Length + Battle.mHPBar.Length);
            Program.TitleScene = true;
            Key(Keys.Enter);
        }
    }

    public void Key(params Keys[] keys)
    {
        foreach (Keys k in keys)
        {
            Form.MainForm_KeyDown(null, new KeyEventArgs(k));
            Paint();
        }
    }

    public void Tick(int n = 1)
    {
        for (int i = 0; i < n; i++)
        {
            Form.Timer_Tick(null, EventArgs.Empty);
            Paint();
        }
    }

    /// <summary>
    /// Ticks until the enemy's turn is over or a result is pending, at most 100 ticks, calling
    /// each after every tick.
    /// </summary>
    public void TickUntilPlayerTurn(Action each = null)
    {
        for (int i = 0; i < 100 && !(Battle.PlayerTurn && !Battle.PlayerAttack) && !TimerProgram.mReturnTitle; i++)
        {
            Tick();
            each?.Invoke();
        }
    }

    /// <summary>
    /// 通常攻撃 on the first target in the list, then the enemy's turn.
    /// </summary>
    public void AttackRound()
    {
        Key(Keys.Enter, Keys.Enter);
        TickUntilPlayerTurn();
    }

    void Paint()
    {
        using (Graphics g = Graphics.FromImage(mScreen))
        {
            Form.MainForm_Paint(null, new PaintEventArgs(g, new Rectangle(0, 0, 900, 600)));
        }
    }

    public void Dispose()
    {
        Form.Dispose();
        mScreen.Dispose();
    }
}
