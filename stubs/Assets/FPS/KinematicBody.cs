// Replacement of the movement the first-person kit (UFPS) and Standard Assets' CharacterMotor do through a
// CharacterController: walking, gravity and landing on the voxel blocks (the plane y = 0 when there is no Engine).
using UnityEngine;

internal static class KinematicBody
{
    /// <summary>Height of a character above its pivot, which is at its feet.</summary>
    const float Height = 1.8f;

    /// <summary>A block with a collider occupies the position.</summary>
    internal static bool Solid(Vector3 p)
    {
        if (Engine.Instance == null)
            return p.y < 0;
        VoxelInfo info = Engine.PositionToVoxelInfo(p);
        ushort id = info == null ? (ushort)0 : info.GetVoxel();
        Voxel type = Engine.GetVoxelType(id);
        return id != 0 && (type == null || type.VColliderType != Voxel.ColliderType.none);
    }

    static int Cell(float y)
    {
        return Mathf.FloorToInt(y + 0.5f);
    }

    /// <summary>Moves the body one frame: move (world units per second, horizontal part used) unless a block is in the
    /// way, then verticalSpeed under gravity, landing on the top of the first block below. Raises the block type's
    /// OnBlockEnter when the body gets inside a block. Returns whether the body stands on ground.</summary>
    internal static bool Step(GameObject body, ref float verticalSpeed, ref bool inside, Vector3 move, float gravity, float dt)
    {
        Vector3 p = body.transform.position;
        Vector3 next = p + new Vector3(move.x, 0, move.z) * dt;
        if (!Solid(next + Vector3.up * 0.5f) && !Solid(next + Vector3.up * (Height - 0.2f)))
            p = next;

        verticalSpeed -= gravity * dt;
        float y = p.y + verticalSpeed * dt;
        bool grounded = false;
        if (verticalSpeed <= 0)
        {
            for (int c = Cell(p.y - 0.01f); c >= Cell(y - 0.01f); c--)
            {
                if (Solid(new Vector3(p.x, c, p.z)))
                {
                    y = c + 0.5f;
                    verticalSpeed = 0;
                    grounded = true;
                    break;
                }
            }
        }
        else if (Solid(new Vector3(p.x, y + Height, p.z)))
        {
            y = p.y;
            verticalSpeed = 0;
        }
        p.y = y;
        body.transform.position = p;

        Vector3 knee = p + Vector3.up * 0.5f;
        bool nowInside = Engine.Instance != null && Solid(knee);
        if (nowInside && !inside)
        {
            VoxelInfo info = Engine.PositionToVoxelInfo(knee);
            VoxelEvents events = Voxel.Events(info.GetVoxel());
            if (events != null)
                events.OnBlockEnter(body, info);
        }
        inside = nowInside;
        return grounded;
    }
}
