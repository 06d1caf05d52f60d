/*
 * Stone obstacle that resets its matchfield cell to 0 and spawns a particle effect at its position
 * when destroyed. SceneCreator sets its cell coordinates when it places the stone, so the grid
 * indices stay valid.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stone : MonoBehaviour
{
    public int positionInMatchfieldX;
    public int positionInMatchfieldZ;
    public ParticleSystem stoneDestroyEffect;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnDestroy()
    {

        SceneCreator.matchfield[positionInMatchfieldX][positionInMatchfieldZ] = 0;



        ParticleSystem effect = Instantiate(stoneDestroyEffect);
        effect.transform.position = transform.position;
    }
}
