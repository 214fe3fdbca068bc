/*
 * Turns the object about its Z axis every frame. With fullRotation set, it spins steadily by
 * rotateSpeed degrees per frame. Otherwise it swings by a sine of up to rotationAmmount degrees
 * either side of rotationOffset.
 */
using UnityEngine;
public class AnimatedRotationButton : MonoBehaviour
{
    public float rotationOffset;
    public float rotationAmmount = 10;
    public float rotateSpeed = 0.1f;
    public bool fullRotation;

    // Use this for initialization
    void Start()
    {
    }

    float num = 0;

    // Update is called once per frame
    void Update()
    {
        if (fullRotation)
        {
            this.transform.Rotate(new Vector3(0, 0, -rotateSpeed));
        }
        else
        {
            float angle = Mathf.Sin(num);
            this.transform.localRotation = Quaternion.Euler(0, 0, angle * rotationAmmount + rotationOffset);
            // The phase advances per frame, not per second, so one swing takes 2π/rotateSpeed
            // frames: about 63 frames at 0.1.
            num += rotateSpeed;
        }
    }
}
