using UnityEngine;

public class HideOnAppleTV : MonoBehaviour {
    public HideOnAppleTV() {
    }

    private void Start() {
    }
}
