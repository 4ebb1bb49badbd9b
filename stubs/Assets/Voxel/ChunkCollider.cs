// Replacement of the mesh collider the voxel engine builds for each chunk: its blocks that have a collider, as unit cubes.
using UnityEngine;

public class ChunkCollider : Collider
{
    Chunk chunk;

    Chunk Owner { get { return chunk != null ? chunk : chunk = GetComponent<Chunk>(); } }

    /// <summary>The chunk's box in the world (cells are unit cubes centred on whole coordinates from its position).</summary>
    Bounds Box { get { float half = Owner.SideLength * 0.5f; return new Bounds(transform.position + Vector3.one * (half - 0.5f), Vector3.one * half * 2); } }

    internal override Bounds WorldBounds()
    {
        return Box;
    }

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
        if (Owner.Empty)
            return false;
        Bounds box = Box;
        Vector3 min = box.min, max = box.max, o = ray.origin, d = ray.direction;
        float enter = 0, leave = maxDistance;
        for (int a = 0; a < 3; a++)
        {
            if (Mathf.Abs(d[a]) < 1e-9f)
            {
                if (o[a] < min[a] || o[a] > max[a]) return false;
                continue;
            }
            float t1 = (min[a] - o[a]) / d[a], t2 = (max[a] - o[a]) / d[a];
            enter = Mathf.Max(enter, Mathf.Min(t1, t2));
            leave = Mathf.Min(leave, Mathf.Max(t1, t2));
            if (enter > leave) return false;
        }
        VoxelInfo cell = Engine.VoxelRaycast(ray.GetPoint(enter + 1e-4f), d, leave - enter, false);
        if (cell == null || cell.chunk != Owner || !Solid(cell.GetVoxel()))
            return false;
        return CastBox(ray, maxDistance, new Vector3(cell.index.x, cell.index.y, cell.index.z), Vector3.one * 0.5f, grow, out hit);
    }

    internal override bool Overlaps(Vector3 center, float radius)
    {
        return (Box.ClosestPoint(center) - center).sqrMagnitude <= radius * radius && Any(new Bounds(center, Vector3.one * radius * 2), center, radius);
    }

    internal override bool Touches(Bounds box)
    {
        return Any(box, Vector3.zero, -1);
    }

    static bool Solid(ushort id)
    {
        Voxel type = Engine.GetVoxelType(id);
        return id != 0 && (type == null || type.VColliderType != Voxel.ColliderType.none);
    }

    /// <summary>A cell of this chunk within the box that holds a block with a collider (within the radius of the centre
    /// when one is given).</summary>
    bool Any(Bounds box, Vector3 center, float radius)
    {
        Chunk c = Owner;
        if (c.Empty)
            return false;
        Vector3 origin = transform.position;
        int side = c.SideLength;
        Vector3 lo = box.min - origin, hi = box.max - origin;
        for (int x = Mathf.Max(0, Mathf.FloorToInt(lo.x + 0.5f)); x <= Mathf.Min(side - 1, Mathf.FloorToInt(hi.x + 0.5f)); x++)
            for (int y = Mathf.Max(0, Mathf.FloorToInt(lo.y + 0.5f)); y <= Mathf.Min(side - 1, Mathf.FloorToInt(hi.y + 0.5f)); y++)
                for (int z = Mathf.Max(0, Mathf.FloorToInt(lo.z + 0.5f)); z <= Mathf.Min(side - 1, Mathf.FloorToInt(hi.z + 0.5f)); z++)
                {
                    ushort id = c.GetVoxel(x, y, z);
                    if (id == 0 || (radius >= 0 && (new Bounds(origin + new Vector3(x, y, z), Vector3.one).ClosestPoint(center) - center).sqrMagnitude > radius * radius))
                        continue;
                    if (Solid(id))
                        return true;
                }
        return false;
    }
}
