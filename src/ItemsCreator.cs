/*
 * Spawns pickups on the grid held in SceneCreator.matchfield, each kind on its own countdown.
 * Hearts and shields spawn whenever a cell is free. Fast items need proVersion, rockets also need
 * superpackage, and machine guns need either package. Each spawn picks a random cell holding 0,
 * writes that item's own code (3 to 7), and stores the cell on the item so the item's OnDestroy
 * can reset it to 0, as Heart and FastItem do.
 */
using System.Linq;
using UnityEngine;

public class ItemsCreator : MonoBehaviour
{
    /// <summary>
    /// The two package flags can be switched on from PlayerPrefs in Start, but proVersion comes
    /// only from the inspector.
    /// </summary>
    public bool proVersion;
    public bool smallPackage;
    public bool superpackage;

    public float heartTime;
    public GameObject heart;
    private float heartTimef;

    public float shieldTime;
    public GameObject shield;
    private float shieldTimef;

    public float fastTime;
    public GameObject fast;
    private float fastTimef;

    public float rocketTime;
    public GameObject rocket;
    private float rocketTimef;

    public float mgTime;
    public GameObject mg;
    private float mgTimef;
    // Start is called before the first frame update
    void Start()
    {
        
        // PlayerPrefs.GetInt returns 0 for a missing key, so a package is enabled here only when
        // it was saved as 1; Start never turns a flag off.
        if(PlayerPrefs.GetInt("Small_Package") == 1)
        {
            smallPackage = true;
        }
        if (PlayerPrefs.GetInt("Super_Package") == 1)
        {
            superpackage = true;
        }
            
        // Timers start full, so the first item of each kind appears only after its whole interval.
        heartTimef = heartTime;
        shieldTimef = shieldTime;
        fastTimef = fastTime;
        rocketTimef = rocketTime;
        mgTimef = mgTime;
    }
    private int[] findFreePosition()
    {
        // Checked once before the loop; without this check a full field would make the retry loop
        // spin forever.
        bool full = SceneCreator.matchfield.All(column => !column.Contains(0));
        int[] position = new int[2];
        // Picks random cells until one is free, e.g. with 1 free cell out of 100 it needs about
        // 100 tries on average.
        while (!full)
        {
            // Random.Range with float bounds excludes the max, so the cast yields 0 to Length-1.
            int i = (int) Random.RandomRange(0f, SceneCreator.matchfield.Length);
            int j = (int) Random.RandomRange(0f, SceneCreator.matchfield[i].Length);
            // Cell value 0 means free; with no free cell the loop is skipped and -1 is returned.
            if(SceneCreator.matchfield[i][j] == 0)
            {
                position[0] = i;
                position[1] = j;
                return position;
            }

        }
        // Only index 0 is set to -1, and callers test only that index.
        position[0] = -1;
        return position;
    }
    // Update is called once per frame
    void Update()
    {
        heartTimef -= Time.deltaTime;
        if(heartTimef < 0)
        {
            // The timer is reset before the free-cell search, so a failed spawn waits a full
            // interval.
            heartTimef = heartTime;
            int[] positions = findFreePosition();
            // Returning leaves Update, so the later timers skip their decrement for this frame.
            if (positions[0] == -1) return;
            SceneCreator.matchfield[positions[0]][positions[1]] = 3;
            GameObject heartInstantiated = Instantiate(heart);
            heartInstantiated.GetComponent<Heart>().positionx = positions[0];
            heartInstantiated.GetComponent<Heart>().positionz = positions[1];
            // Cell (i, j) maps to world (i - 0.5, 0.5, j + 0.5), e.g. cell (2, 3) gives (1.5, 0.5,
            // 3.5).
            heartInstantiated.transform.position = new Vector3(positions[0] - 0.5f, 0.5f, positions[1] + 0.5f);
        }
        shieldTimef -= Time.deltaTime;
        if (shieldTimef < 0)
        {
            shieldTimef = shieldTime;
            int[] positions = findFreePosition();
            if (positions[0] == -1) return;
            SceneCreator.matchfield[positions[0]][positions[1]] = 4;
            GameObject shieldInstantiated = Instantiate(shield);
            shieldInstantiated.GetComponent<ShieldItem>().positionx = positions[0];
            shieldInstantiated.GetComponent<ShieldItem>().positionz = positions[1];
            shieldInstantiated.transform.position = new Vector3(positions[0] - 0.5f, 0.5f, positions[1] + 0.5f);
        }
        // proVersion also gates the rocket and mg timers nested below, and while it is off those
        // timers do not count down.
        if(proVersion)
        {
            fastTimef -= Time.deltaTime;
            if (fastTimef < 0)
            {
                fastTimef = fastTime;
                int[] positions = findFreePosition();
                if (positions[0] == -1) return;
                SceneCreator.matchfield[positions[0]][positions[1]] = 5;
                GameObject fastInstantiated = Instantiate(fast);
                fastInstantiated.GetComponent<FastItem>().positionx = positions[0];
                fastInstantiated.GetComponent<FastItem>().positionz = positions[1];
                fastInstantiated.transform.position = new Vector3(positions[0] - 0.5f, 0.5f, positions[1] + 0.5f);
            }
            if(superpackage)
            {
                rocketTimef -= Time.deltaTime;
                if (rocketTimef < 0)
                {
                    rocketTimef = rocketTime;
                    int[] positions = findFreePosition();
                    if (positions[0] == -1) return;
                    SceneCreator.matchfield[positions[0]][positions[1]] = 6;
                    GameObject rocketInstantiated = Instantiate(rocket);
                    rocketInstantiated.GetComponent<RocketItem>().positionx = positions[0];
                    rocketInstantiated.GetComponent<RocketItem>().positionz = positions[1];
                    rocketInstantiated.transform.position = new Vector3(positions[0] - 0.5f, 0.5f, positions[1] + 0.5f);
                }
            }
            // Machine guns need either package, while rockets above need superpackage.
            if(superpackage || smallPackage)
            {
                mgTimef -= Time.deltaTime;
                if (mgTimef < 0)
                {
                    mgTimef = mgTime;
                    int[] positions = findFreePosition();
                    if (positions[0] == -1) return;
                    SceneCreator.matchfield[positions[0]][positions[1]] = 7;
                    GameObject mgInstantiated = Instantiate(mg);
                    mgInstantiated.GetComponent<MgItem>().positionx = positions[0];
                    mgInstantiated.GetComponent<MgItem>().positionz = positions[1];
                    mgInstantiated.transform.position = new Vector3(positions[0] - 0.5f, 0.5f, positions[1] + 0.5f);
                }
            }
        }
    }
}
