// Replacement of the voxel engine asset's Index: integer x, y, z of a voxel inside its chunk or of a chunk in the world.
using System;

[Serializable]
public class Index
{
    public int x, y, z;

    public Index(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public override bool Equals(object obj)
    {
        Index other = obj as Index;
        return other != null && other.x == x && other.y == y && other.z == z;
    }

    public override int GetHashCode()
    {
        return (x * 73856093) ^ (y * 19349663) ^ (z * 83492791);
    }

    public override string ToString()
    {
        return x + "," + y + "," + z;
    }
}
