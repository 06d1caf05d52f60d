/*
 * Destroys the entire root object of anything entering its trigger, except colliders tagged dWall.
 */
using UnityEngine;

public class DestroyerWall : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if(!other.tag.Equals("dWall"))
        {
            Destroy(other.transform.root.gameObject);
        }
    }
}
