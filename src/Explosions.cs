using UnityEngine;

public class Explosions : MonoBehaviour {
    public Explosions() {
    }

    private void Start() {
    }

    private void Update() {
    }
}
