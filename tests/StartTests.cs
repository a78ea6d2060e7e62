/*
 * Checks that a new window opens at a client size of 900 by 600 with the title as the only scene
 * on.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void WindowOpensOnTitleAt900By600()
    {
        using (var play = new Play())
        {
            play.Form.Show();
            Assert.Equal(900, play.Form.ClientSize.Width);
            Assert.Equal(600, play.Form.ClientSize.Height);
            Assert.True(Program.TitleScene);
            Assert.False(Program.BattleScene);
            Assert.False(Program.MapScene);
        }
    }
}
