/*
 * Builds the static matchfield grid and scatters wood and stone obstacles over it. A cell holds 0
 * when empty, 1 for wood and 2 for stone. Objects reset their cell to 0 in OnDestroy, so Start
 * must build the grid before any of them is destroyed.
 */
using UnityEngine;

public class SceneCreator : MonoBehaviour
{
    public int width;
    public int height;
    public float stoneProbability;
    public float woodProbabilit;
    public static int[][] matchfield;
    public GameObject wood;
    public GameObject stone;
    // Use this for initialization
    void Start()
    {
        // The jagged array is indexed [x][z], and new rows start filled with 0.
        matchfield = new int[width][];

        for (int i = 0; i < width; i++)
        {
            matchfield[i] = new int[height];
        }

        for (int x = 0; x < width; x++)
        {
            for (int z = 0; z < height; z++)
            {
                // Each cell independently gets wood with probability woodProbabilit.
                if (Random.RandomRange(0f, 1f) < woodProbabilit)
                {
                    GameObject woodObj = Instantiate(wood);
                    woodObj.GetComponent<Wood>().positionInMatchfieldX = x;
                    woodObj.GetComponent<Wood>().positionInMatchfieldZ = z;
                    // Cell (x,z) is placed at (x-0.5, 0.5, z+0.5). For example, cell (2,3) sits at
                    // (1.5, 0.5, 3.5).
                    woodObj.transform.position = new Vector3(x - 0.5f, 0.5f, z + 0.5f);
                    matchfield[x][z] = 1;
                }

            }
        }

        for (int x = 0; x < width; x++)
        {
            for (int z = 0; z < height; z++)
            {
                // The stone pass runs after the wood pass and skips wood cells. A cell's real
                // stone chance is therefore stoneProbability × (1 − woodProbabilit); for example,
                // 0.2 and 0.3 give 0.14.
                if (Random.RandomRange(0f, 1f) < stoneProbability && matchfield[x][z] != 1)
                {
                    GameObject stoneObj = Instantiate(stone);
                    stoneObj.GetComponent<Stone>().positionInMatchfieldX = x;
                    stoneObj.GetComponent<Stone>().positionInMatchfieldZ = z;
                    stoneObj.transform.position = new Vector3(x - 0.5f, 0.5f, z + 0.5f);
                    matchfield[x][z] = 2;
                }

            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
