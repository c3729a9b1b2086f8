/*
 * Holds a dead flag and has empty Start and Update methods.
 */
using UnityEngine;

public class FriendHealth : MonoBehaviour {

    bool dead;

    void Start() {
    }

    void Update() {
    }
}
