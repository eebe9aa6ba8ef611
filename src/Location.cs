/*
 * Serializable board coordinate. Its == and != compare the x and y values, so two separate
 * instances on the same cell are equal; for example, (3,4) == (3,4) is true.
 */
using UnityEngine;

[System.Serializable]
public class Location {
    public int x, y;

    public Location(int vtx, int vty)
    {
        x = vtx;
        y = vty;
    }
    public Location()
    {
        x = 0;
        y = 0;
    }
    public static bool operator ==(Location lc1, Location lc2)
    {
        return lc1.x == lc2.x && lc1.y == lc2.y;
    }

    public static bool operator !=(Location lc1, Location lc2)
    {
        return lc1.x != lc2.x ||(lc1.y != lc2.y);
    }
}
