/*
 * Integer grid coordinate with value equality on x and y, squared distance and the four orthogonal
 * neighbours, usable as a key in sets and dictionaries.
 */
using UnityEngine;

public class Coord{
    public int x;
    public int y;

    public Coord(int x, int y){
        this.x = x;
        this.y = y;
    }

    public float SqDistance(Coord c){
        // Squared distance skips the square root; (0,0) to (3,4) gives 9 + 16 = 25.
        return Mathf.Pow(x-c.x, 2) + Mathf.Pow(y-c.y, 2);
    }
    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        Coord c = (Coord)obj;
        return (x == c.x) && (y == c.y);
    }
    public override int GetHashCode()
    {
        return (x << 2) ^ y;
    }


    public Coord[] Adjacents()
        => new Coord[]{
            new Coord(x, y - 1),
            new Coord(x, y + 1),
            new Coord(x -1, y),
            new Coord(x + 1, y)

        };

    public override string ToString()
    {
        return "[" + x + ", " + y + "]";
    }
}
