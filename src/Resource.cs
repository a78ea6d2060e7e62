/*
 * Static images, brushes and fonts shared by every drawer, loaded the first time the class is used
 * from relative file names. Character.mResImgNum indexes CharaBM.
 */
using System.Drawing;

class Resource
{
    public static Rectangle[] Rect = { new Rectangle(280, 252, 325, 50), new Rectangle(275, 250, 325, 50) };
    public static SolidBrush[] sb = { new SolidBrush(Color.Black), new SolidBrush(Color.White), new SolidBrush(Color.Red), new SolidBrush(Color.Green) };
    public static Font[] f = { new Font("BIZ UDB ゴシック", 32), new Font("BIZ UDB ゴシック", 100) };

    public static Bitmap[] bm = { new Bitmap("battle_Back.png"), new Bitmap("explosion_0.png") };
    public static Bitmap[] CharaBM = { new Bitmap("enemy_0.png"), new Bitmap("enemy_1.png"), new Bitmap("player_0.png"), new Bitmap("player_1.png") };
}
