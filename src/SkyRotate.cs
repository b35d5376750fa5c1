/*
 * Turns this object slowly about its y axis each frame, at a rate independent of frame rate.
 */
using UnityEngine;

public class SkyRotate : MonoBehaviour {
    public Transform MyT;
    public float speed = 0.5f;

    void Start() {
        MyT = gameObject.GetComponent<Transform>();
    }

    void Update() {
        // Speed is in degrees per second, so 0.5 makes one full turn in 720 seconds.
        MyT.eulerAngles = new Vector3(MyT.eulerAngles.x, MyT.eulerAngles.y + speed * Time.deltaTime, MyT.eulerAngles.z);
    }
}
