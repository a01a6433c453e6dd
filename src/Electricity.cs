/*
 * Makes a hazard pulse by chaining Invoke calls. Start waits timeBetweenShocks and then calls
 * StartShock, which turns on the collider and the shock visual for lengthOfShocks. StopShock then
 * turns both off and schedules the next cycle, so the loop keeps running for the life of the
 * component.
 */
using UnityEngine;

public class Electricity : MonoBehaviour {
    public GameObject electricShock;
    public float timeBetweenShocks;
    public float lengthOfShocks;

    private BoxCollider2D col;

    private void Start() {
        this.col = GetComponent<BoxCollider2D>();
        Invoke("StartShock", this.timeBetweenShocks);
    }

    private void StopShock() {
        this.electricShock.SetActive(false);
        this.col.enabled = false;
        Invoke("StartShock", this.timeBetweenShocks);
    }

    private void StartShock() {
        this.col.enabled = true;
        this.electricShock.SetActive(true);
        Invoke("StopShock", this.lengthOfShocks);
    }
}
