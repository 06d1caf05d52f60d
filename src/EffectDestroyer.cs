using UnityEngine;

public class EffectDestroyer : MonoBehaviour
{
    public float lifeTime;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in real frame time; the object is removed the first frame the remaining time
        // drops below zero.
        lifeTime -= Time.deltaTime;
        if(lifeTime < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
