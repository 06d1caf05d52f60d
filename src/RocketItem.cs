/*
 * Pickup that resets its matchfield cell to 0 when destroyed. positionx and positionz must name
 * the cell it sits in, and the grid must already exist.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RocketItem : MonoBehaviour
{
    public int positionx;
    public int positionz;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        SceneCreator.matchfield[positionx][positionz] = 0;


    }
}
