/*
 * Wins a one-enemy battle, then presses Enter on the map and checks that the next battle's enemies
 * and HP bars fill the draw list with nothing left over from the last battle, and that the command
 * mark blinks again.
 */
using System.Windows.Forms;
using Xunit;

public class MapTests
{
    [Fact]
    public void EnterOnMapStartsNextBattle()
    {
        using (var play = new Play())
        {
            play.StartBattle(1);
            Battle.mEnemy[0].mHP = 5;
            play.Key(Keys.Enter, Keys.Enter);
            play.Tick(35);
            Assert.True(Program.MapScene);

            play.Key(Keys.Enter);
            Assert.False(Program.MapScene);
            Assert.True(Program.BattleScene);
            int n = Battle.mEnemy.Length;
            Assert.Equal(Battle.mEnemy, Battle.mBattleDraw.GetRange(2, n));
            Assert.Equal(Battle.mHPBar, Battle.mBattleDraw.GetRange(2 + n, n + 1));
            Assert.Equal(n * 2 + 5, Battle.mBattleDraw.Count);
            play.Tick(5);
            Assert.Equal("", MessageLog.mMark);
        }
    }
}
