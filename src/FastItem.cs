using UnityEngine;

public class FastItem : MonoBehaviour
{
    public int positionx;
    public int positionz;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Frees its grid cell on destruction so the item spawner may reuse it.
    /// </summary>
    void OnDestroy()
    {
        SceneCreator.matchfield[positionx][positionz] = 0;
    }
}
