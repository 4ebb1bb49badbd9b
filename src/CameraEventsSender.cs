using UnityEngine;
using System;

/// <summary>
/// Turns the local player's shots and building into block events: it finds the block under the
/// crosshair and lets GlobalVoxelEvents change the world (Voxel sends each change to all players).
/// </summary>
public class CameraEventsSender : MonoBehaviour
{
	public static CameraEventsSender Instance { get; private set; }

	private VoxelInfo SelectionStart;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		// The block preview follows the crosshair while a block is in hand.
		if (!PlayerAnimation.Instance || !SelectedBlockInst.Instance || !PlayerAnimation.Instance.EmptyHandGO.activeSelf)
			return;
		VoxelInfo info = LookAt();
		if (info != null)
			GlobalVoxelEvents.OnLook(info);
		else
			SelectedBlockInst.Instance.GetComponent<Renderer>().enabled = false;
	}

	VoxelInfo LookAt()
	{
		return Engine.VoxelRaycast(new Ray(Camera.main.transform.position, Camera.main.transform.forward), PlayerControl.Instance.Range, false);
	}

	public void FireOtherWeapoons(Ray ray)
	{
		Shoot(ray, GlobalVoxelEvents.OtherWeapoons);
	}

	public void FireShotguns(Ray ray)
	{
		Shoot(ray, GlobalVoxelEvents.Shotguns);
	}

	public void FireSniperDE(Ray ray)
	{
		Shoot(ray, GlobalVoxelEvents.SniperDEShoot);
	}

	public void KnifeHatchetKatana(Ray ray)
	{
		Shoot(ray, GlobalVoxelEvents.KnifeHatchetKatana);
	}

	public void FireZombie(Ray ray)
	{
		Shoot(ray, GlobalVoxelEvents.Zombie);
	}

	void Shoot(Ray ray, Action<VoxelInfo> hit)
	{
		VoxelInfo info = Engine.VoxelRaycast(ray, PlayerControl.Instance.Range, false);
		if (info != null)
			hit(info);
	}

	/// <summary>Places the block in hand on the face under the crosshair.</summary>
	public void Build()
	{
		VoxelInfo info = LookAt();
		if (info != null)
			GlobalVoxelEvents.OnMouseDown(1, info);
	}

	public void StartSelectionBuilder()
	{
		SelectionStart = LookAt();
	}

	/// <summary>
	/// Fills (block in hand) or clears (tool in hand) the area from where the hold started to where
	/// it ends; a short tap, with no start, works on the one block under the crosshair.
	/// </summary>
	public void EndSelectionBuilder()
	{
		VoxelInfo end = LookAt();
		VoxelInfo start = SelectionStart ?? end;
		SelectionStart = null;
		if (start != null && end != null)
			GlobalVoxelEvents.OnMouseUp(PlayerAnimation.Instance.EmptyHandGO.activeSelf ? 1 : 2, start, end);
	}
}
