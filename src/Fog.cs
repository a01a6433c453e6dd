using UnityEngine;

public class Fog : MonoBehaviour {
    public Fog() {
    }

    /// <summary>
    /// Destroys the whole fog GameObject, not only this component.
    /// </summary>
    public void FogAnimationComplete() {
        Destroy(base.gameObject);
    }
}
