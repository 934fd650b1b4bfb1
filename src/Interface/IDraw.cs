/*
 * Common contract for objects that paint themselves onto a Graphics surface.
 */
using System.Drawing;

public interface IDraw
{
    void draw(Graphics g);
}
