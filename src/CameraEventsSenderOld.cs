/*
 * Turns the player's view and input into world actions on voxel terrain and units. Each frame,
 * Update runs the camera-look pass and the mouse-cursor pass when the Engine flags allow them. The
 * look pass decides whether a block can be placed, moves the selection highlight and sends any
 * press queued by PutBlock. GetBlockOrPistolShoot either queues a placement or fires the held
 * weapon and passes the resulting ray to Shoot, which damages voxels, networked opponents or local
 * creatures depending on what the physics ray hits. BeatBlock and DestroyBlock keep a hit counter
 * and the dust and crack visuals for breaking blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using FyberPlugin;
using UnityEngine.UI;
/// <summary>
/// Needs PlayerAnim on the same object, a main camera and an object tagged "Engine" when Awake
/// runs. A Unit on the same object is read when wolves or deer are shot.
/// </summary>
public class CameraEventsSenderOld : MonoBehaviour
{
    public GameObject NewDust;
	public GameObject Bang, BigBang;
    /// <summary>
    /// Stays null when no object tagged "Lobby" exists, and every team and admin check tests it
    /// first.
    /// </summary>
    private Lobby MyLobby;
    public float Range;
    public PlayerAnim MyPlayerAnim;
    /// <summary>
    /// Pending voxel button press, where -1 means none. CameraLookEvents sends any other value to
    /// GlobalVoxelEvents and resets it, but only on a frame with a target voxel, so a press can
    /// stay queued across frames.
    /// </summary>
    public int ButtonPress = -1;
    public bool FireButtonPress;
    /// <summary>
    /// Counts BeatBlock hits since the last DestroyBlock, which resets it to 0.
    /// </summary>
    public int TempStrength;
    GameObject CameraGO;
    public Inventory PlayerInventory;
	public Material[] Cracks;
    UnityEngine.Object[] AllCracks;
    /// <summary>
    /// isBuilding and bLookingAtVoxel are recomputed by each CameraLookEvents call and read by
    /// GetBlockOrPistolShoot, so placement uses the most recent look pass.
    /// </summary>
    bool isBuilding;
    bool bLookingAtVoxel = false;
    VoxelInfo PrevVoxel;
    public void Awake()
    {
        AllCracks = Resources.LoadAll("Items");
        NewDust = GameObject.Find("ChunkDust");
        // A zero or negative Range would let the cursor and look raycasts find nothing, so it is
        // forced to 5.
        if (Range <= 0f)
        {
            Debug.LogWarning("CameraEventSender.Range must be greater than 0. Setting Range to 5.");
            Range = 5f;
        }
        MyPlayerAnim = GetComponent<PlayerAnim>();
        PlayerInventory = GameObject.FindGameObjectWithTag("Engine").GetComponent<Inventory>();
        CameraGO = Camera.main.gameObject;
        // FindGameObjectWithTag returns null when nothing has the tag. Since the lobby is looked
        // up only here, one created after Awake is not picked up.
        if (GameObject.FindGameObjectWithTag("Lobby"))
        {
            MyLobby = GameObject.FindGameObjectWithTag("Lobby").GetComponent<Lobby>();
        }
        
    }

    public void Update()
    {
        // Static Engine flags gate both passes. When both are on, CameraLookEvents runs before
        // MouseCursorEvents in the same frame.
        if (Engine.SendCameraLookEvents)
            CameraLookEvents();
        if(Engine.SendCursorEvents)
            MouseCursorEvents();
    }
    public void GetBlockOrPistolShoot(){
        // This ray is only a default. Fire writes its own ray and weapon name through out
        // parameters, and the empty-hand branch never uses the ray.
        Ray ray = new Ray (Camera.main.transform.position, Camera.main.transform.forward * MyPlayerAnim.NowRange);
        string Weapoon = "Rifle";
        // An active empty-hand object means no weapon is held, so the action becomes a block
        // placement. It is allowed only when the last look pass found a building item selected and
        // a target.
        if(MyPlayerAnim.EmptyHandGO.activeSelf){
            if(isBuilding && bLookingAtVoxel){
                PutBlock();
            }
        } else {
           float MyDMG = MyPlayerAnim.Fire(out ray, out Weapoon);
            // Fire returning zero or less counts as no shot, so there is no shake and no raycast.
            if(MyDMG > 0f) {
                StartCoroutine(Camera.main.GetComponent<CameraBeauty>().ShakeCamera(0.05f));
                Shoot (MyDMG, ray, Weapoon);
            }
        }       
    }
    public void PutBlock(){
        ButtonPress = 1;
        // Only queues button 1, and the placement happens when CameraLookEvents next runs with a
        // target voxel.
        MyPlayerAnim.BuildingAnim();
    }
    /// <summary>
    /// Waits 0.3 seconds of scaled time, then queues button 1 without playing the building
    /// animation.
    /// </summary>
    IEnumerator PutBlockItself(){
        yield return new WaitForSeconds(0.3f);
        ButtonPress = 1;
    }
    public void Shoot(float Damage, Ray ray, string Weapoon){
        
        RaycastHit hit;
        // The physics ray reaches MyPlayerAnim.NowRange. The branches are tried in order: chunk,
        // enemy, live creature, then any collider under a Unit, and anything else is only logged.
        if (Physics.Raycast (ray, out hit, (MyPlayerAnim.NowRange))) {
            if(hit.transform.gameObject.tag == "Chunk"){
                // Re-casts against voxel data with a 2000-unit limit to find the voxel behind the
                // chunk hit, and a null result does nothing.
                VoxelInfo info = Engine.VoxelRaycast(ray,2000,false);
			    if(info != null) {
                    // The weapon name picks the button index for VoxelEvents.OnMouseDown. It is 2
                    // by default, 8 for Sniper or DesertEagle, 7 for the three melee names and 6
                    // for Shotgun or Spas, so "Katana" gives 7.
                    int FireType = 2;
                    if(Weapoon == "Sniper" || Weapoon == "DesertEagle"){
                        FireType = 8;
                    } else if(Weapoon == "Knife" || Weapoon == "Hatchet" || Weapoon == "Katana"){
                        FireType = 7;
                    } else if(Weapoon == "Shotgun" || Weapoon == "Spas"){
                        FireType = 6;
                    } 
                    // The voxel's prefab is instantiated only to call its VoxelEvents handler and
                    // is destroyed right after.
                    var EventsForBlocks = Instantiate(Engine.GetVoxelGameObject(info.GetVoxel()));
				    EventsForBlocks.GetComponent<VoxelEvents>().OnMouseDown(FireType, info);
                    var MyBang = Instantiate(Bang);
				    // Puts the impact effect one unit along the surface normal from the voxel
				    // position, outside the block, and removes it after 0.5 seconds.
				    MyBang.transform.position = info.chunk.VoxelIndexToPosition(info.index) + hit.normal;
                    MyBang.transform.rotation = Camera.main.transform.rotation;
                    Destroy(MyBang, 0.5f);
				    Destroy (EventsForBlocks);
                }
            } else if(hit.transform.gameObject.tag == "Enemy"){
                // Dead or immortal avatars get neither damage nor impact effect. A teammate in
                // team deathmatch still gets the effect but no damage.
                if(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState == false && hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().Immortal == false){
                    if(MyLobby && MyLobby.TeamDeathmatch && MyLobby.ID == hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ID){
                        //dont kill teamates
                    } else {
                        // Here the network target is the hit collider's own object name, while the
                        // body-part branches send the parent Unit's name. Damage is also applied
                        // locally so the ragdoll and hit reaction show at once.
                        PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.name.ToString(), string.Empty, Damage, Weapoon);
                        hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage(string.Empty);
                        CheckDamageAndActivateRagdoll(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, hit, Damage);
                        SFXSoundManager.Instance.BodyShootSND();
                    }
                    var MyBang = Instantiate(Bang);
                    MyBang.transform.position = hit.transform.position;
                }                
            } else if (hit.transform.gameObject.tag == "Creature" && hit.transform.gameObject.GetComponent<Unit>().isDead == false)
            {
                // A Creature that is already dead fails the test above and falls through to the
                // body-part branch, because GetComponentInParent also finds the Unit on the hit
                // object itself.
                SendDamage(hit.transform.gameObject.GetComponent<Unit>(), hit.transform.gameObject, Damage);
                var MyBang = Instantiate(Bang);
                MyBang.transform.position = hit.transform.position;
            } else if(hit.transform.gameObject.GetComponentInParent<Unit>()){
                // The collider name picks a multiplier: "Head" multiplies by 3, the four limb
                // names divide by 1.6, and "Hips" or "Body" leave damage as it is. With 30 damage
                // that gives 90, 18.75 and 30. Robber units take the network and ragdoll path, and
                // other unit types take SendDamage.
                if(hit.transform.gameObject.name == "Head"){
                    if(hit.transform.gameObject.GetComponentInParent<Unit>().type == Unit.UnitType.Robber) {
                        if(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState == false && hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().Immortal == false){
                            if(MyLobby && MyLobby.TeamDeathmatch && MyLobby.ID == hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ID){
                                //dont kill teamates
                            } else {
                                PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), string.Empty, Damage*3f, Weapoon);
                                hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage(string.Empty);
                                CheckDamageAndActivateRagdoll(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, hit, Damage*3f);
                                PlayerAnim.Instance.HeadShoot.Play();
                            }
                        }
                        
                    } else {
                        SendDamage(hit.transform.gameObject.GetComponentInParent<Unit>(), hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, Damage*3f);
                    }
                    // Head hits spawn the larger BigBang effect, one unit out along the normal and
                    // facing away from the surface.
                    Instantiate(BigBang, hit.point + hit.normal, Quaternion.LookRotation(hit.normal));
                } else if(hit.transform.gameObject.name == "LeftArm" || hit.transform.gameObject.name == "RightArm" 
                || hit.transform.gameObject.name == "LeftUpLeg" || hit.transform.gameObject.name == "RightUpLeg") {
                    if(hit.transform.gameObject.GetComponentInParent<Unit>().type == Unit.UnitType.Robber) {
                        if(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState == false && hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().Immortal == false){
                            if(MyLobby && MyLobby.TeamDeathmatch && MyLobby.ID == hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ID){
                                //dont kill teamates
                            } else {
                                PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), string.Empty, Damage/1.6f, Weapoon);
                                hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage(string.Empty);
                                CheckDamageAndActivateRagdoll(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, hit, Damage/1.6f);
                            }
                        }
                    } else {
                        SendDamage(hit.transform.gameObject.GetComponentInParent<Unit>(), hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, Damage/1.6f);
                    }
                    Instantiate(Bang, hit.point + hit.normal, Quaternion.LookRotation(hit.normal));
                } else if(hit.transform.gameObject.name == "Hips" || hit.transform.gameObject.name == "Body") {
                    if(hit.transform.gameObject.GetComponentInParent<Unit>().type == Unit.UnitType.Robber) {
                        if(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState == false && hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().Immortal == false){
                            if(MyLobby && MyLobby.TeamDeathmatch && MyLobby.ID == hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ID){
                                //dont kill teamates
                            } else {
                                PhotonServer.Instance.SendDamageToEnemy(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), string.Empty, Damage, Weapoon);
                                hit.transform.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage(string.Empty);
                                CheckDamageAndActivateRagdoll(hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, hit, Damage);
                                SFXSoundManager.Instance.BodyShootSND();
                            }
                        }                        
                    } else {
                        SendDamage(hit.transform.gameObject.GetComponentInParent<Unit>(), hit.transform.gameObject.GetComponentInParent<Unit>().gameObject, Damage);
                    }
                    Instantiate(Bang, hit.point + hit.normal, Quaternion.LookRotation(hit.normal));
                    
                } else {
                    // A collider under a Unit whose name matches no body part takes no damage.
                    Debug.Log("Shoot to " + hit.transform.gameObject.name);
                }
            }else
            {
                Debug.Log("Shoot to " + hit.transform.gameObject.name);
            }
        }
    }
    /// <summary>
    /// Life is also reduced here on the shooter's side, so the ragdoll can start without waiting
    /// for the network. Once Life reaches 0 or below, the unit is marked dead and the hit part gets
    /// an impulse along the shot, the camera's forward times Damage/5, so 50 damage pushes with
    /// 10.
    /// </summary>
    void CheckDamageAndActivateRagdoll(GameObject MyObject, RaycastHit hit, float Damage){
        MyObject.GetComponent<Unit>().Life -= Damage;
        if (MyObject.GetComponent<Unit>().Life <= 0){
            MyObject.GetComponent<AvatarAnim>().DeathState = true; 
            MyObject.GetComponent<AvatarAnim>().ActivateRagdoll();
            hit.transform.gameObject.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * Damage/5, ForceMode.Impulse);
        }
    }
    void SendDamage(Unit myUnit, GameObject myObject, float Damage){
        if (myUnit.type == Unit.UnitType.Wolf)
        {
            // A shot wolf or deer targets the shooter, meaning the Unit on this same object.
            myObject.GetComponent<AI_wolf>().target = gameObject.GetComponent<Unit>();
        }
        if (myUnit.type == Unit.UnitType.Deer)
        {
            myObject.GetComponent<AI_deer>().target = gameObject.GetComponent<Unit>();
        }
        myUnit.ReceiveDamage(Damage);
        // Resources are granted only when this hit brings Life to 0 or below, so a unit that was
        // already dead gives nothing again.
        if(myObject.GetComponent<Unit>().Life <= 0 && myObject.GetComponent<Unit>().Life + Damage > 0){
            // For example, if ReceiveDamage takes Life from 10 to -15 with 25 damage, then -15 +
            // 25 = 10 > 0 and the grant happens. A second such hit leaves -40, and -40 + 25 = -15,
            // so nothing is granted.
            PlayerInventory.AddInventoryItem(myUnit.ResourceAdd, myUnit.ResourceAddQuant);
        }
    }
    void MouseCursorEvents()
    {
        // Follows the mouse position within Range, independent of where the camera looks.
        VoxelInfo info = Engine.VoxelRaycast(Camera.main.ScreenPointToRay(Input.mousePosition), Range,false);
        if(info != null) {
            // As in Shoot, the prefab exists only for this dispatch. OnLook runs on every frame
            // that has a voxel under the cursor.
            var EventsForBlocks = Instantiate(Engine.GetVoxelGameObject(info.GetVoxel()));
            if(EventsForBlocks.GetComponent<VoxelEvents>() != null) {
                EventsForBlocks.GetComponent<VoxelEvents>().OnLook(info);
                // Mouse buttons 0 to 2 are checked separately, so on the frame a button goes down
                // both OnMouseDown and OnMouseHold fire for it.
                for(int i = 0; i < 3; i ++) {
                    if(Input.GetMouseButtonDown(i))
                        EventsForBlocks.GetComponent<VoxelEvents>().OnMouseDown(i, info);
                    if(Input.GetMouseButtonUp(i))
                        EventsForBlocks.GetComponent<VoxelEvents>().OnMouseUp(i, info);
                    if(Input.GetMouseButton(i))
                        EventsForBlocks.GetComponent<VoxelEvents>().OnMouseHold(i, info);
                }
            }
            Destroy(EventsForBlocks);
        } else {
            // With no voxel under the cursor the selection highlight is hidden.
            GameObject go = SelectedBlockInst.Instance.gameObject;
            if(go != null)
                go.GetComponent<Renderer>().enabled = false;
        }
    }
    void CameraLookEvents()
    {
        VoxelInfo info;
        // In a lobby under any login other than "Admin", the ray follows the camera's forward and
        // stops at Range. With no lobby, or as Admin, it follows the mouse and reaches 50 units.
        if (MyLobby && MyLobby.LogIn != "Admin")
        {
            info = Engine.VoxelRaycast(Camera.main.transform.position, Camera.main.transform.forward, Range, false);
        }
        else
        {
            info = Engine.VoxelRaycast(Camera.main.ScreenPointToRay(Input.mousePosition), 50,false);
        }
        ushort inhand = Inventory.Instance.gameObject.GetComponent<Inventory>().SelectedItem;
        // Only selected item 28 or 33 puts the player in building mode.
        isBuilding = (inhand == 28 || inhand == 33);
        bLookingAtVoxel = false;
        Vector3 lookpos = Vector3.zero;
        if(info != null)
        {
            lookpos = info.chunk.VoxelIndexToPosition(info.index);
            bLookingAtVoxel = true;
        }
        else
        {
            // Fallback for building in open space. The cell 2 units ahead of the camera becomes
            // the target if its voxel value is 0 and FindAdjacent succeeds.
            if (isBuilding)
            {
                Vector3 forwardpos = Camera.main.transform.position + Camera.main.transform.forward * 2;
                VoxelInfo forward = Engine.PositionToVoxelInfo(forwardpos);
                Index newindex;
                if (forward != null && forward.GetVoxel() == 0 &&
                    forward.FindAdjacent(out newindex))
                {
                    bLookingAtVoxel = true;
                    lookpos = Engine.VoxelInfoToPosition(forward);
                    info = forward;
                    // adjacentIndex is set to the empty cell itself rather than to one of its
                    // neighbours.
                    info.adjacentIndex = info.index;
                }
            }
        }
        // The highlight sits on the target only while building, and otherwise it is hidden.
        if (SelectedBlockInst.Instance.gameObject != null)
        {
            if (bLookingAtVoxel && isBuilding)
            {
                SelectedBlockInst.Instance.gameObject.transform.position = lookpos;
                SelectedBlockInst.Instance.gameObject.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                SelectedBlockInst.Instance.gameObject.GetComponent<Renderer>().enabled = false;
            }
        }
        // A queued press is sent only when there is a target, so info is non-null here.
        if (bLookingAtVoxel && ButtonPress != -1)
        {
            GlobalVoxelEvents.OnMouseDown(ButtonPress, info);
            ButtonPress = -1;
        }
    }

    public void BeatBlock()
    {
        // Another default ray that Fire overwrites.
        Ray ray = Camera.main.ScreenPointToRay (new Vector3(Screen.width/2,Screen.height/2));
        string Weapoon;
        float MyDMG = MyPlayerAnim.Fire(out ray, out Weapoon);
        if(MyDMG > 0f) {
            // Each shot that Fire reports with positive damage adds one to TempStrength and plays
            // the dust effect.
            TempStrength++;
			NewDust.GetComponent<Dust>().SimpleDust();
        }
    }
    public void DestroyBlock()
    {
        // Resets the hit count and puts the first crack material on the object tagged
        // "SelectedBlock".
        TempStrength = 0;
		GameObject.FindWithTag("SelectedBlock").GetComponent<Renderer> ().material = Cracks [0];
    }
}
