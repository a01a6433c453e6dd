/*
 * Makes sure a GameController exists by instantiating the prefab when no singleton is set yet; the
 * new object's Awake then claims Instance.
 */
using UnityEngine;

public class GameHelper : MonoBehaviour {
    public GameController GameController;

    private void Awake() {
        if (!GameController.Instance) {
            Instantiate(this.GameController);
        }
    }
}
