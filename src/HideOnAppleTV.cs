/*
 * Its only callback, Start, is empty, so attaching it changes nothing.
 */
using UnityEngine;

public class HideOnAppleTV : MonoBehaviour {
    private void Start() {
    }
}
