/*
 * Defines empty Start and Update callbacks, so attaching it adds no behaviour.
 */
using UnityEngine;

public class Explosions : MonoBehaviour {
    private void Start() {
    }

    private void Update() {
    }
}
