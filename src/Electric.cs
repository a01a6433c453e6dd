/*
 * Forwards On and Off calls to two delegates that another component assigns, as
 * ElectricitySwitchable does in its Start; both must be set before either is called.
 */
using UnityEngine;

public class Electric : MonoBehaviour {
    public ElectricObjectOn electricOn;

    public ElectricObjectOff electricOff;

    public void On() {
        this.electricOn();
    }

    public void Off() {
        this.electricOff();
    }

    public delegate void ElectricObjectOff();
    public delegate void ElectricObjectOn();
}
