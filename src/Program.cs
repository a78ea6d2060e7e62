using System;
using System.Windows.Forms;

/// <summary>
/// Starts the game. Exactly one scene flag is set at a time: the title first, then a battle, then
/// the map after a win or an escape, or the title again after a loss.
/// </summary>
static class Program
{
    public static bool TitleScene = true;
    public static bool MapScene = false;
    public static bool BattleScene = false;

    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(new MainForm());
    }
}
