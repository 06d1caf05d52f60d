/*
 * Spins its object about the y axis by rotateSpeed degrees every frame, so the speed depends on
 * frame rate.
 */
using UnityEngine;

public class Rotating : MonoBehaviour
{

    public int rotateSpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + rotateSpeed, transform.eulerAngles.z);
    }
}
