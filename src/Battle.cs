using System;
using System.Collections.Generic;

/// <summary>
/// The battle's state. The player and the draw list last for the whole game; each battle inserts
/// its enemies and HP bars into the draw list at index 2, and TimerProgram removes them again when
/// the battle ends.
/// </summary>
class Battle
{
    // Image index 2 is the first player sprite. The player stands on the left, below its HP bar
    // and above the command window, and lunges up and to the right toward the enemies.
    public static Character mPlayer = new Character("", 2, 1, 100, 100, 5, 100, 265, 100, 100, false);
    public static Character[] mEnemy;
    public static HPBar[] mHPBar;
    public static MessageLog mMessageLog = new MessageLog();
    public static List<IDraw> mBattleDraw = new List<IDraw> { new BackImage(), mPlayer, mMessageLog, new Result() };
    public static bool PlayerTurn = true;
    public static bool PlayerAttack = false;
    public static bool EndTurn = false;
    static Random r = new Random();

    /// <summary>
    /// Used from the title and from the map. It also resets what an earlier battle can leave
    /// behind: a loss ends on the enemy's turn with its way back from the lunge and the player's
    /// flash still pending, the last target may lie past the end of the new enemy array, and a
    /// shown result stops the blink.
    /// </summary>
    public static void Start()
    {
        new EnemyGenerate(r.Next(1, 4));
        mHPBar[0] = new HPBar(90, 240, mPlayer.mMHP, mPlayer.mHP, mPlayer.mMMP, mPlayer.mMP);
        mBattleDraw.InsertRange(2, mEnemy);
        mBattleDraw.InsertRange(2 + mEnemy.Length, mHPBar);

        PlayerTurn = true;
        KeyAction.EnemyArrayNumber = 0;
        TimerProgram.mAttackAnimeEnemy = false;
        TimerProgram.tm_EnemyReturn = 0;
        // A flash still pending would end the new battle's first enemy turn early.
        TimerProgram.mPlayerFlashNumber = 2;
        TimerProgram.mMarkAnime = true;

        Program.TitleScene = false;
        Program.MapScene = false;
        Program.BattleScene = true;
    }
}
