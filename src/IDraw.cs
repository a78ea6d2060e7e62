using System.Drawing;

/// <summary>
/// Anything the window draws: the battle's draw list holds these and draws them in order.
/// </summary>
interface IDraw
{
    void draw(Graphics g);
}
