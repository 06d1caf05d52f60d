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
        matchfield = new int[width][];

        for (int i = 0; i < width; i++)
        {
            matchfield[i] = new int[height];
        }

        for (int j = 0; j < width; j++)
        {
            for (int w = 0; w < height; w++)
            {
                if (Random.RandomRange(0f, 1f) < woodProbabilit)
                {
                    GameObject woodObj = Instantiate(wood);
                    woodObj.GetComponent<Wood>().positionInMatchfieldX = j;
                    woodObj.GetComponent<Wood>().positionInMatchfieldZ = w;
                    woodObj.transform.position = new Vector3(j - 0.5f, 0.5f, w + 0.5f);
                    matchfield[j][w] = 1;
                }

            }
        }

        for (int u = 0; u < width; u++)
        {
            for (int y = 0; y < height; y++)
            {
                if (Random.RandomRange(0f, 1f) < stoneProbability && matchfield[u][y] != 1)
                {
                    GameObject stoneObj = Instantiate(stone);
                    stoneObj.GetComponent<Stone>().positionInMatchfieldX = u;
                    stoneObj.GetComponent<Stone>().positionInMatchfieldZ = y;
                    stoneObj.transform.position = new Vector3(u - 0.5f, 0.5f, y + 0.5f);
                    matchfield[u][y] = 2;
                }

            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
