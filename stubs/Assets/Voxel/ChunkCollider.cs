// Replacement of the collider the voxel engine builds for each chunk's mesh: the chunk's blocks that have a
// collider, as unit cubes (rays stop at them, triggers and box overlaps touch them).
using UnityEngine;

public class ChunkCollider : Collider
{
    Chunk chunk;

    Chunk Owner { get { return chunk != null ? chunk : chunk = GetComponent<Chunk>(); } }

    internal override void LocalBox(out Vector3 center, out Vector3 extents)
    {
        float half = Owner.SideLength * 0.5f;
        center = Vector3.one * (half - 0.5f);
        extents = Vector3.one * half;
    }

    /// <summary>The walk through the cells starts where the ray enters the chunk and ends where it leaves.</summary>
    internal override bool Cast(Ray ray, float maxDistance, float grow, out RaycastHit hit)
    {
        hit = new RaycastHit();
        Bounds box = bounds;
        float enter = 0, leave = maxDistance;
        for (int a = 0; a < 3; a++)
        {
            if (Mathf.Abs(ray.direction[a]) < 1e-9f)
            {
                if (ray.origin[a] < box.min[a] || ray.origin[a] > box.max[a]) return false;
                continue;
            }
            float t1 = (box.min[a] - ray.origin[a]) / ray.direction[a], t2 = (box.max[a] - ray.origin[a]) / ray.direction[a];
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            leave = Mathf.Min(leave, Mathf.Max(t1, t2));
        }
        if (enter > leave) return false;
        VoxelInfo cell = Engine.VoxelRaycast(ray.GetPoint(enter + 1e-4f), ray.direction, leave - enter, false);
        if (cell == null || cell.chunk != Owner || !KinematicBody.Solid(cell.chunk.VoxelIndexToPosition(cell.index)))
            return false;
        return CastBox(ray, maxDistance, new Vector3(cell.index.x, cell.index.y, cell.index.z), Vector3.one * 0.5f, grow, out hit);
    }

    internal override bool Overlaps(Vector3 center, float radius)
    {
        return Any(new Bounds(center, Vector3.one * radius * 2), p => Vector3.Distance(new Bounds(p, Vector3.one).ClosestPoint(center), center) <= radius);
    }

    internal override bool Touches(Bounds box)
    {
        return Any(box, p => true);
    }

    /// <summary>A solid cell of this chunk within the box that passes the test (given the cell's centre).</summary>
    bool Any(Bounds box, System.Func<Vector3, bool> test)
    {
        Vector3 origin = transform.position;
        int side = Owner.SideLength;
        Vector3 lo = box.min - origin, hi = box.max - origin;
        for (int x = Mathf.Max(0, Mathf.FloorToInt(lo.x + 0.5f)); x <= Mathf.Min(side - 1, Mathf.FloorToInt(hi.x + 0.5f)); x++)
            for (int y = Mathf.Max(0, Mathf.FloorToInt(lo.y + 0.5f)); y <= Mathf.Min(side - 1, Mathf.FloorToInt(hi.y + 0.5f)); y++)
                for (int z = Mathf.Max(0, Mathf.FloorToInt(lo.z + 0.5f)); z <= Mathf.Min(side - 1, Mathf.FloorToInt(hi.z + 0.5f)); z++)
                {
                    Vector3 p = origin + new Vector3(x, y, z);
                    if (Owner.GetVoxel(x, y, z) != 0 && KinematicBody.Solid(p) && test(p))
                        return true;
                }
        return false;
    }
}
