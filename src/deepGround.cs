using UnityEngine;

public class deepGround : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Falling into the deep ground kills a tank outright.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Player1"))
        {
            Hoster.livePlayer1 = 0;
            // Lives are set to 0 first, so subtracting 0 only refreshes the labels and triggers
            // the loss check.
            Hoster.reduceLiveP1Heart(0);
            Destroy(other.gameObject);
        }
        if(other.tag.Equals("Player2"))
        {
            Hoster.livePlayer2 = 0;
            Hoster.reduceLiveP2Heart(0);
            Destroy(other.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
