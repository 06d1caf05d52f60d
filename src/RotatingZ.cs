/*
 * Spins its object about its local z axis by rotateSpeed degrees each frame.
 */
using UnityEngine;

public class RotatingZ : MonoBehaviour
{

    public int rotateSpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, rotateSpeed));
    }
}
