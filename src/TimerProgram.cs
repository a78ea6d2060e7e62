/*
 * Runs one step of battle animation and turn flow per timer tick. A player hit goes from KeyAction
 * to the tm_PlayerAttack lunge and return plus the enemy flash. Character.Damage then clears
 * PlayerTurn, tm_EnemyAction counts to 14, the enemy lunges and damages the player, and the player
 * flash hands the turn back after two blinks. When a result arms mReturnTitle, 30 ticks later
 * everything is restored and the scene changes. All state is static and shared with KeyAction,
 * Character, MessageLog and Result; Battle.EndTurn freezes most counters.
 */
using System;

using System.Windows.Forms;

/// <summary>
/// Counter-driven battle animation. Each tm_ counter fires its step when it reaches a
/// threshold and is then reset. The increments at the bottom run after the checks, so a counter set
/// during a tick is acted on one tick later at the earliest.
/// </summary>
class TimerProgram
{
    public static int mGiveDamage;
    public static Random r = new Random();
    public static int tm_MarkBlink = 0;
    public static int tm_EnemyAction = 0;
    public static int tm_PlayerAttack = 0;
    public static int tm_EnemyReturn = 0;
    /// <summary>
    /// Starting at 2 keeps both flash counters past their threshold, so no flash runs until a hit
    /// sets them to -1.
    /// </summary>
    public static int tm_EnemyFlash = 2;
    public static int tm_PlayerFlash = 2;
    public static int tm_ReturnTitle = 0;
    /// <summary>
    /// 0 means the next blink step hides the active cursor; 1 means it shows it.
    /// </summary>
    public static int MarkNumber = 0;
    public static int mEnemyFlashNumber = 0;
    public static int mPlayerFlashNumber = 0;
    public static bool mEnemyFlashAnime = false;
    public static bool mPlayerFlashAnime = false;
    public static bool mMarkAnime = true;
    public static bool mAttackAnime = false;
    public static bool mAttackAnimeEnemy = false;
    public static bool mReturnTitle = false;

    public static void Timer_Tick()
    {
        // Only the cursor of the open layer blinks, with target selection taking precedence over
        // the skill list and the skill list over the main menu. Hide and show alternate every 4
        // counted ticks.
        if (tm_MarkBlink == 4)
        {
            switch (MarkNumber)
            {
                case 0:
                    if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
                    {
                        MessageLog.mMark = "";
                    }
                    else if (MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
                    {
                        MessageLog.mMark_SkillChoice = "";
                    }
                    else if (MessageLog.mEnemyChoice)
                    {
                        MessageLog.mMark_EnemyChoice = "";
                    }
                    MarkNumber = 1;
                    break;
                case 1:
                    if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
                    {
                        MessageLog.mMark = "▶";
                    }
                    else if (MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
                    {
                        MessageLog.mMark_SkillChoice = "▶";
                    }
                    else if (MessageLog.mEnemyChoice)
                    {
                        MessageLog.mMark_EnemyChoice = "▶";
                    }
                    MarkNumber = 0;
                    break;
            }
            tm_MarkBlink = 0;
        }

        // The enemy acts 14 ticks after the player's turn ends. It lunges toward the player, and a
        // later tm_EnemyReturn tick moves it back.
        if (tm_EnemyAction == 14)
        {
            // The actor is the enemy the player last targeted; if it is dead, the player simply
            // gets the turn back.
            if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP > 0)
            {
                if (mAttackAnimeEnemy == false && !Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion)
                {
                    Battle.mEnemy[KeyAction.EnemyArrayNumber].X -= 80;
                    Battle.mEnemy[KeyAction.EnemyArrayNumber].Y += 30;
                    mAttackAnimeEnemy = true;
                }

                if (!Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion)
                {
                    // Next(-3, 5) gives -3 to 4, and -3, one case in eight, is a miss for 0.
                    // Otherwise an attack of 10 deals 8 to 14.
                    mGiveDamage = r.Next(-3, 5);
                    if (mGiveDamage != -3)
                    {
                        mGiveDamage += Battle.mEnemy[KeyAction.EnemyArrayNumber].mAtk;
                    }
                    else
                    {
                        mGiveDamage = 0;
                    }
                    Battle.mPlayer.Damage(mGiveDamage);
                }
                else
                {
                    // The explosion image stays until the player flash finishes.
                    Battle.mPlayer.Damage(500);
                    Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion = false;
                    Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = true;
                }
            }
            else
            {
                Battle.PlayerTurn = true;
                mMarkAnime = true;
            }

            // A dead player sets EndTurn, so the counters below stop.
            if (Battle.mPlayer.mHP == 0)
            {
                Battle.EndTurn = true;
            }

            tm_EnemyAction = 0;
        }

        // KeyAction sets this to 1 between ticks, so the next tick lunges. PlayerAttack stays
        // true, the counter reaches 1 again, and the tick after that returns the player, so the
        // lunge shows for one tick.
        if (tm_PlayerAttack == 1)
        {
            if (mAttackAnime == false)
            {
                Battle.mPlayer.X += 80;
                Battle.mPlayer.Y -= 30;
                mAttackAnime = true;
            }
            else if(mAttackAnime == true)
            {
                Battle.mPlayer.X -= 80;
                Battle.mPlayer.Y += 30;
                Battle.PlayerAttack = false;
                mAttackAnime = false;
            }
            tm_PlayerAttack = 0;
        }

        // mAttackAnimeEnemy was set on the action tick and the counter was incremented then, so
        // the enemy returns on the very next tick.
        if (tm_EnemyReturn == 1)
        {
            Battle.mEnemy[KeyAction.EnemyArrayNumber].X += 80;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Y -= 30;
            mAttackAnimeEnemy = false;
            tm_EnemyReturn = 0;
        }

        if (tm_EnemyFlash == 1)
        {
            // Flashes twice. If the enemy died, a third step hides its sprite and HP bar and
            // returns early, so tm_EnemyFlash is not reset there.
            if (mEnemyFlashAnime == false && (mEnemyFlashNumber < 2 || Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP == 0))
            {
                if (mEnemyFlashNumber == 2)
                {
                    Battle.mEnemy[KeyAction.EnemyArrayNumber].Image_S = 0;
                    Battle.mHPBar[KeyAction.EnemyArrayNumber + 1].Image_S = 0;
                    mEnemyFlashNumber++;
                    // The return also skips every later step and increment for this tick.
                    return;
                }
                else
                {
                    Battle.mEnemy[KeyAction.EnemyArrayNumber].Image_S = 0;
                    mEnemyFlashAnime = true;
                }
            }
            else if (mEnemyFlashAnime == true && mEnemyFlashNumber < 2)
            {
                Battle.mEnemy[KeyAction.EnemyArrayNumber].Image_S = 1;
                mEnemyFlashAnime = false;
                mEnemyFlashNumber++;
            }
            tm_EnemyFlash = 0;
        }

        // Starting from -1, the first blink hides two ticks later; hide and show then alternate
        // each tick, and the second show returns the turn to the player.
        if (tm_PlayerFlash == 1)
        {
            if (mPlayerFlashAnime == false && mPlayerFlashNumber < 2)
            {
                Battle.mPlayer.Image_S = 0;
                mPlayerFlashAnime = true;
            }
            else if (mPlayerFlashAnime == true && mPlayerFlashNumber < 2)
            {
                Battle.mPlayer.Image_S = 1;
                mPlayerFlashAnime = false;
                mPlayerFlashNumber++;

                if (mPlayerFlashNumber == 2)
                {
                    Battle.PlayerTurn = true;
                    Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = false;
                    mMarkAnime = true;
                }
            }
            tm_PlayerFlash = 0;
        }

        if (tm_ReturnTitle == 30)
        {
            // Win and escape carry the player's current HP to the map before it is restored below;
            // a loss goes to the title.
            if (Result.Win || Result.Escape)
            {
                Program.MapScene = true;
                Result.Win = false;
                Result.Escape = false;

                Map.HP = Battle.mPlayer.mHP;
                Console.WriteLine(Map.HP);
                StatusBar.Update(Map.HP);
            }
            else
            {
                Program.TitleScene = true;
                Result.Lose = false;
            }

            // The player and enemies are refilled so the next battle starts full; enemy MP returns
            // to 0.
            Battle.mPlayer.mHP = Battle.mPlayer.mMHP;
            Battle.mPlayer.mMP = Battle.mPlayer.mMMP;
            Battle.mPlayer.mDefense = false;
            Battle.mPlayer.DefenseTurn = 0;

            for(int i = 0; i < Battle.mEnemy.Length; i++)
            {
                Battle.mEnemy[i].mHP = Battle.mEnemy[i].mMHP;
                Battle.mEnemy[i].mMP = 0;
                Battle.mEnemy[i].mExplosion = false;

                Battle.mHPBar[i + 1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);
            }

            Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);

            // Drops one draw entry per enemy and per bar, keeping the first two. Example: two
            // enemies remove 2 + 3 = 5 entries from index 2.
            Battle.mBattleDraw.RemoveRange(2, Battle.mEnemy.Length + Battle.mHPBar.Length);

            // The menu cursor goes back to the first command.
            MessageLog.mAttack = true;
            MessageLog.mDefense = false;
            MessageLog.mEscape = false;
            MessageLog.mMark_Y = 393;
            Battle.EndTurn = false;
            Program.BattleScene = false;
            mReturnTitle = false;
            tm_ReturnTitle = 0;
        }


        if (mMarkAnime && !Battle.EndTurn)
        {
            tm_MarkBlink++;
        }

        // The enemy acts once 14 ticks have been counted.
        if (!Battle.PlayerTurn && !Battle.EndTurn)
        {
            tm_EnemyAction++;
        }
        if (Battle.PlayerAttack && !Battle.EndTurn)
        {
            tm_PlayerAttack++;
        }
        if (!Battle.PlayerTurn && mAttackAnimeEnemy && !Battle.EndTurn)
        {
            tm_EnemyReturn++;
        }
        // Using ≤ 2, not < 2, lets the counter drive the third step, for a dead enemy.
        if (mEnemyFlashNumber <= 2 && !Battle.EndTurn)
        {
            tm_EnemyFlash++;
        }
        if (mPlayerFlashNumber < 2 && !Battle.EndTurn)
        {
            tm_PlayerFlash++;
        }

        // This is not gated by EndTurn, so the exit delay runs even after the player dies.
        if (mReturnTitle)
        {
            tm_ReturnTitle++;
        }
    }
}
