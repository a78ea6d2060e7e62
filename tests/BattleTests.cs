/*
 * Drives the game through Play, with keys and timer ticks, and checks the battle that results: how
 * enemies are set up and placed, how the command and target marks move, what attack, skill, defend
 * and escape do, how the enemy's turn plays out, and how a win, a loss or an escape switches the
 * scene. Several tests call StartBattle(n), which restarts until the random start gives a chosen
 * number of enemies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// The same static object in every test and every battle, so Play resets its HP, MP, position
    /// and defence before each test.
    /// </summary>
    static Character Player => Battle.mPlayer;

    [Fact]
    public void EnterOnTitleStartsBattle()
    {
        using (var play = new Play())
        {
            play.Key(Keys.Down, Keys.Up);
            Assert.True(Program.TitleScene);
            play.Key(Keys.Enter);
            Assert.True(Program.BattleScene);
            Assert.False(Program.TitleScene);
        }
    }

    [Fact]
    public void BattleSetsUpEnemiesFromDataFiles()
    {
        // Image index, width, height, then max HP, max MP and attack for levels 1 to 4.
        var data = new Dictionary<string, int[]>
        {
            ["スライム"] = new[] { 0, 110, 90, 30, 100, 5, 40, 100, 7, 50, 100, 9, 60, 100, 11 },
            ["ゴブリン"] = new[] { 1, 120, 130, 40, 100, 6, 55, 100, 8, 70, 100, 10, 85, 100, 12 },
        };
        using (var play = new Play())
        {
            play.Key(Keys.Enter);
            int n = Battle.mEnemy.Length;
            Assert.InRange(n, 1, 3);
            for (int i = 0; i < n; i++)
            {
                Character e = Battle.mEnemy[i];
                int[] d = data[e.mName];
                Assert.InRange(e.mLV, 1, 4);
                // Level L's three values start at index 3 * L; for example ゴブリン at level 3 gives s
                // = 9 and reads 70, 100 and 10.
                int s = e.mLV * 3;
                // A new enemy starts at full HP and with 0 MP.
                Assert.Equal(new[] { d[0], d[1], d[2], d[s], d[s + 1], d[s + 2], d[s], 0 },
                    new[] { e.mResImgNum, e.Width, e.Height, e.mMHP, e.mMMP, e.mAtk, e.mHP, e.mMP });
                // One enemy stands at 615; two stand at 465 and 615; three stand at 465, 615 and
                // 765.
                Assert.Equal(n == 1 ? 615 : i * 150 + 465, e.X);
            }
            Assert.Equal(new IDraw[] { Player }, Battle.mBattleDraw.GetRange(1, 1));
            Assert.Equal(Battle.mEnemy, Battle.mBattleDraw.GetRange(2, n));
            Assert.Equal(Battle.mHPBar, Battle.mBattleDraw.GetRange(2 + n, n + 1));
            // The four fixed entries, plus n enemies, plus n + 1 bars (the player's bar comes
            // first), give 2n + 5.
            Assert.Equal(n * 2 + 5, Battle.mBattleDraw.Count);
            // The live-target list is rebuilt during the repaint, so after the start it lists
            // every enemy index.
            Assert.Equal(Enumerable.Range(0, n), Battle.mMessageLog.enemyidx);
        }
    }

    [Fact]
    public void CommandMarkMovesAndStopsAtEitherEnd()
    {
        using (var play = new Play())
        {
            play.Key(Keys.Enter, Keys.Up);
            // The command mark steps by 30, from 393 for the first command to 483 for the last,
            // and Up on the first command leaves it at 393.
            Assert.Equal(393, MessageLog.mMark_Y);
            play.Key(Keys.Down, Keys.Down);
            Assert.True(MessageLog.mDefense);
            play.Key(Keys.Down, Keys.Down);
            Assert.True(MessageLog.mEscape);
            Assert.Equal(483, MessageLog.mMark_Y);
            play.Key(Keys.Up);
            Assert.True(MessageLog.mDefense);
            Assert.Equal(453, MessageLog.mMark_Y);
            // The mark blinks: it is cleared after five ticks and shown again after five more.
            play.Tick(5);
            Assert.Equal("", MessageLog.mMark);
            play.Tick(5);
            Assert.Equal("▶", MessageLog.mMark);
        }
    }

    [Fact]
    public void AttackHitsTargetAndDefeatedEnemyDisappears()
    {
        using (var play = new Play())
        {
            play.StartBattle(2);
            Character e = Battle.mEnemy[0];
            int hp = e.mHP, x = Player.X;
            // The first Enter picks the attack command and the second picks the first target in
            // the list.
            play.Key(Keys.Enter, Keys.Enter);
            Assert.Equal(hp - 5, e.mHP);
            // The enemy's MP was 0 at the start, so the hit has added 15 to it.
            Assert.Equal(15, e.mMP);
            play.Tick();
            // The lunge takes one tick to move the player 80 to the right and two more ticks to
            // bring it back.
            Assert.Equal(x + 80, Player.X);
            play.Tick(2);
            Assert.Equal(x, Player.X);
            Assert.Equal(0, e.Image_S);
            play.TickUntilPlayerTurn();

            // With 5 HP the next normal attack takes this enemy to exactly 0.
            e.mHP = 5;
            play.AttackRound();
            Assert.Equal(0, e.mHP);
            Assert.Equal(0, e.Image_S);
            Assert.Equal(0, Battle.mHPBar[1].Image_S);
            // The defeated enemy drops out of the target list; enemy 1 is still alive, so the
            // battle has not been won.
            Assert.Equal(new[] { 1 }, Battle.mMessageLog.enemyidx);
            Assert.False(Result.Win);
        }
    }

    [Fact]
    public void SkillsCostMpAndCancel()
    {
        using (var play = new Play())
        {
            play.StartBattle(1);
            Character e = Battle.mEnemy[0];
            int hp = e.mHP;
            play.Key(Keys.Down, Keys.Enter);
            Assert.True(MessageLog.mSkillChoice);
            // The first skill is chosen, which opens the target list.
            play.Key(Keys.Enter);
            Assert.True(MessageLog.mEnemyChoice);
            play.Key(Keys.Enter);
            Assert.Equal(hp - 7, e.mHP);
            // Both the damage and the MP cost of this skill are 7, so MP goes from 100 to 93.
            Assert.Equal(93, Player.mMP);
            play.TickUntilPlayerTurn();
            play.Key(Keys.Up);
            Assert.Equal(393, MessageLog.mMark_Y);
            Assert.True(MessageLog.mAttack);

            // With 10 MP the second skill is refused: the skill list stays open, no target list
            // opens and no MP is spent.
            Player.mMP = 10;
            play.Key(Keys.Down, Keys.Enter, Keys.Down, Keys.Enter);
            Assert.True(MessageLog.mSkillChoice);
            Assert.False(MessageLog.mEnemyChoice);
            Assert.Equal(10, Player.mMP);
            // The third entry closes the skill list, and it is still the player's turn.
            play.Key(Keys.Down, Keys.Down, Keys.Enter);
            Assert.False(MessageLog.mSkillChoice);
            Assert.True(Battle.PlayerTurn);
        }
    }

    [Fact]
    public void DefendHalvesTheNextTwoHits()
    {
        using (var play = new Play())
        {
            play.StartBattle(1);
            // A defence that a battle ends in does not carry into the next battle.
            play.Key(Keys.Down, Keys.Down, Keys.Enter);
            play.TickUntilPlayerTurn();
            play.Key(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
            play.Tick(31);
            play.Key(Keys.Enter);
            // The seed fixes the enemy's roll, so the test can expect a hit that does damage.
            TimerProgram.r = new System.Random(1);
            play.AttackRound();
            Assert.NotEqual(0, TimerProgram.mGiveDamage);
            // Full damage shows that the defence chosen in the earlier battle no longer applies.
            Assert.Equal(Player.mMHP - TimerProgram.mGiveDamage, Player.mHP);

            play.Key(Keys.Down, Keys.Down, Keys.Enter);
            Assert.False(Battle.PlayerTurn);
            for (int hit = 0; hit < 3; hit++)
            {
                int hp = Player.mHP;
                if (hit > 0)
                {
                    play.Key(Keys.Enter, Keys.Enter);
                }
                play.TickUntilPlayerTurn();
                int given = TimerProgram.mGiveDamage;
                // Halving uses integer division, so a hit of 9 takes 4; the third hit takes full
                // damage again.
                Assert.Equal(hp - (hit < 2 ? given / 2 : given), Player.mHP);
            }
            Assert.False(Player.mDefense);
        }
    }

    [Fact]
    public void EscapeGoesToMapAfter30Ticks()
    {
        using (var play = new Play())
        {
            play.Key(Keys.Enter);
            Player.mHP = 64;
            play.Key(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
            Assert.True(Result.Escape);
            play.Tick(30);
            Assert.True(Program.BattleScene);
            play.Tick();
            Assert.True(Program.MapScene);
            Assert.False(Program.BattleScene);
            Assert.Equal(64, Map.HP);
            Assert.Equal(4, Battle.mBattleDraw.Count);
        }
    }

    [Fact]
    public void LastTargetLungesAndHitsThenPlayerTurn()
    {
        using (var play = new Play())
        {
            play.StartBattle(2);
            Character e = Battle.mEnemy[1];
            int x = e.X, hp = Player.mHP;
            bool lunged = false, flashed = false;
            // Attack, move the mark down to the second target, and hit enemy 1.
            play.Key(Keys.Enter, Keys.Down, Keys.Enter);
            play.TickUntilPlayerTurn(() =>
            {
                lunged |= e.X == x - 80;
                flashed |= Player.Image_S == 0;
            });
            Assert.True(lunged);
            Assert.True(flashed);
            Assert.Equal(x, e.X);
            // Enemy 0 stands 150 to the left of enemy 1.
            Assert.Equal(x - 150, Battle.mEnemy[0].X);
            int damage = hp - Player.mHP;
            // With an attack of 7, damage from 5 to 11 passes, and so does 0.
            Assert.True(damage == 0 || damage >= e.mAtk - 2 && damage <= e.mAtk + 4, damage.ToString());
            Assert.True(Battle.PlayerTurn);
        }
    }

    [Fact]
    public void WinGoesToMapWithPlayersHp()
    {
        using (var play = new Play())
        {
            play.StartBattle(1);
            Battle.mEnemy[0].mHP = 5;
            Player.mHP = 57;
            play.Key(Keys.Enter, Keys.Enter);
            Assert.True(Result.Win);
            // Once the battle is won, Enter does not open the target list.
            play.Key(Keys.Enter);
            Assert.False(MessageLog.mEnemyChoice);
            play.Tick(35);
            Assert.True(Program.MapScene);
            Assert.Equal(57, Map.HP);
            // The map shows the 57 HP the player ended the battle with, while the player itself is
            // back to its maximum.
            Assert.Equal(100, Player.mHP);
        }
    }

    [Fact]
    public void LoseGoesToTitleAndANewBattlePlays()
    {
        using (var play = new Play())
        {
            play.StartBattle(3);
            // Enemy 2 can't be beaten, so repeated attacks on it go on until the player loses.
            Battle.mEnemy[2].mHP = 1000;
            Player.mHP = 1;
            play.Key(Keys.Enter, Keys.Down, Keys.Down, Keys.Enter);
            play.TickUntilPlayerTurn();
            while (!Result.Lose)
            {
                play.Key(Keys.Enter, Keys.Down, Keys.Down, Keys.Enter);
                play.TickUntilPlayerTurn();
            }
            Assert.Equal(0, Player.mHP);
            // 31 ticks after the loss the game is back on the title.
            play.Tick(31);
            Assert.True(Program.TitleScene);

            play.StartBattle(1);
            Character e = Battle.mEnemy[0];
            int x = e.X;
            bool lunged = false;
            Assert.Equal(100, Player.mHP);
            play.Key(Keys.Down, Keys.Down, Keys.Enter);
            Assert.True(Player.mDefense);
            play.TickUntilPlayerTurn(() => lunged |= e.X == x - 80);
            Assert.True(lunged);
            Assert.Equal(x, e.X);
            // The enemy's return from the lunge and the player's flash both finish in the new
            // battle, with the player's image back at 1.
            Assert.Equal(1, Player.Image_S);
        }
    }

    [Fact]
    public void KeysWaitForThePlayersTurn()
    {
        using (var play = new Play())
        {
            play.StartBattle(1);
            // The Down comes during the enemy's turn and is ignored, so the mark stays on the
            // first command.
            play.Key(Keys.Enter, Keys.Enter, Keys.Down);
            Assert.Equal(393, MessageLog.mMark_Y);
            play.TickUntilPlayerTurn();
            play.Key(Keys.Down);
            Assert.Equal(423, MessageLog.mMark_Y);
        }
    }

    [Fact]
    public void TargetsAreTheLiveEnemies()
    {
        using (var play = new Play())
        {
            play.StartBattle(3);
            Battle.mEnemy[0].mHP = 0;
            // Only enemies 1 and 2 are alive, so the list has two entries and extra Downs stop at
            // index 1.
            play.Key(Keys.Up, Keys.Enter, Keys.Down, Keys.Down, Keys.Down);
            Assert.Equal(1, Battle.mMessageLog.mEnemyIdx);
            play.Key(Keys.Up, Keys.Up);
            Assert.Equal(0, Battle.mMessageLog.mEnemyIdx);
            int hp = Battle.mEnemy[1].mHP;
            play.Key(Keys.Enter);
            // List index 0 now stands for enemy 1.
            Assert.Equal(hp - 5, Battle.mEnemy[1].mHP);
            Assert.Equal(1, KeyAction.EnemyArrayNumber);
        }
    }

    [Fact]
    public void DefendAfterTheTargetDiedTurnsToFirstLiveEnemy()
    {
        using (var play = new Play())
        {
            play.StartBattle(3);
            Battle.mEnemy[1].mHP = 5;
            play.Key(Keys.Enter, Keys.Down, Keys.Enter);
            play.TickUntilPlayerTurn();
            play.Key(Keys.Down, Keys.Down, Keys.Enter);
            // Enemy 1 died last turn, so defending turns the target to enemy 0, the first live
            // enemy.
            Assert.Equal(0, KeyAction.EnemyArrayNumber);
        }
    }

    [Fact]
    public void FullMpEnemyExplodesFor500AndItsImageEndsWithTheTurn()
    {
        using (var play = new Play())
        {
            play.StartBattle(2);
            Character e = Battle.mEnemy[1];
            // The hit adds 15 MP, taking 85 to 100, which is the max MP at every level in the
            // table.
            e.mMP = 85;
            Player.mHP = 1000;
            bool shown = false;
            play.Key(Keys.Enter, Keys.Down, Keys.Enter);
            Assert.Equal(0, e.mMP);
            play.TickUntilPlayerTurn(() => shown |= e.mExplosionImage);
            Assert.True(shown);
            // The explosion takes exactly 500 HP, so 1000 drops to 500.
            Assert.Equal(500, Player.mHP);
            Assert.False(e.mExplosionImage);
        }
    }
}
