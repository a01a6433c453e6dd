/*
 * Registers its two methods as the callbacks of the sibling Electric component. The On callback
 * turns off the collider and the Shock object, and the Off callback turns them back on.
 */
using UnityEngine;

public class ElectricitySwitchable : MonoBehaviour {
    public BoxCollider2D bc2d;

    public GameObject Shock;

    private void Start() {
        GetComponent<Electric>().electricOn = TurnOn;
        GetComponent<Electric>().electricOff = TurnOff;
    }

    public void TurnOn() {
        this.bc2d.enabled = false;
        this.Shock.SetActive(false);
    }

    public void TurnOff() {
        this.bc2d.enabled = true;
        this.Shock.SetActive(true);
    }
}
