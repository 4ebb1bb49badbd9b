using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 0's room browser and quick game: what their referenced objects hold.</summary>
        static void RoomsParts()
        {
            RoomsBrowser rooms = Get<RoomsBrowser>();
            // A row: RoomInstance sits on a child of the row, as ClearRooms destroys its parent.
            GameObject row = EngineHost.Prefab("RoomDescr");
            GameObject cell = new GameObject("Room");
            cell.transform.SetParent(row.transform, false);
            Inspector.Fill(cell.AddComponent<RoomInstance>(), t => null);
            rooms.RoomDescrPrefab = row;
            rooms.SwitchRoomsPrefab = Pager<SwitchRooms>("SwitchRooms");
            // The joins' alerts show on the scene's alert panel; the loading text runs on the connecting panel.
            Object.DestroyImmediate(Get<PLobby>().AlertPanelGO);
            Get<PLobby>().AlertPanelGO = Get<AlertPanel>().gameObject;
            Get<LoadingText>().transform.SetParent(Get<PLobby>().ConnectingPanel.transform, false);
        }
    }
}
