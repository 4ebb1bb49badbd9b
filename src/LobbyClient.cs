/*
 * A Unity component whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class LobbyClient : MonoBehaviour {
    void Start() {

    }
    void Update() {

    }
}
