/*
 * Spins its object about its local x axis by rotateSpeed degrees each frame.
 */
using UnityEngine;

public class RotatingX : MonoBehaviour
{

    public int rotateSpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(rotateSpeed, 0, 0));
    }
}
