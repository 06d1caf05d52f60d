/*
 * A UI virtual stick: pointer enter and exit toggle pressed. While pressed, Update scans all
 * touches; for each touch inside the stick's screen rect it moves the knob image there and stores
 * the offset and its angle in radians. When several touches are inside, the last one in the loop
 * wins. Angle is -1 while not pressed, and exit re-centres the knob and zeroes the offset.
 */
using UnityEngine.UI;
using UnityEngine.Animations;
using UnityEngine;
using UnityEngine.EventSystems;
public class JoyStick : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool pressed;
    public Image img;

    public float vectorY;
    public float vectorX;

    public float angle;

    public Canvas canvas;
    // Start is called before the first frame update
    void Start()
    {
        // Starts at -1, the value used while the stick is idle.
        angle = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if(pressed)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (touchOverObject(Input.GetTouch(i).position))
                {
                    img.transform.position = new Vector3(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y, 0);

                    // Offset from the centre divided by the rect size in pixels, so an edge touch
                    // gives about 0.5.
                    vectorX = (Input.GetTouch(i).position.x - transform.position.x) / (GetComponent<RectTransform>().rect.width * canvas.scaleFactor);
                    vectorY = (Input.GetTouch(i).position.y - transform.position.y) / (GetComponent<RectTransform>().rect.height * canvas.scaleFactor);
                    // Radians from -pi to pi, e.g. a touch straight above the centre gives pi/2.
                    angle = Mathf.Atan2(vectorY, vectorX);
                }
            }
        }
        else
        {
            angle = -1;
        }
    }
    /// <summary>
    /// Takes transform.position as the rect's centre in screen pixels, with strict bounds, so a
    /// touch exactly on an edge counts as outside. Example: width 100 at scale 2 and centre x 300
    /// accepts 200 &lt; x &lt; 400.
    /// </summary>
    public bool touchOverObject(Vector2 touchPos)
    {
        RectTransform rt = GetComponent<RectTransform>();
        float width = rt.rect.width * canvas.scaleFactor;
        float height = rt.rect.height * canvas.scaleFactor;
        float minX = transform.position.x  - 0.5f * width;
        float maxX = transform.position.x  + 0.5f * width;
        float minY = transform.position.y - 0.5f * height;
        float maxY = transform.position.y + 0.5f * height;
        if (touchPos.x < maxX && touchPos.x > minX && touchPos.y > minY && touchPos.y < maxY)
        {
            return true;
        }else
        {
            return false;
        }
        
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        pressed = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the stick stops tracking, so Update sets angle back to -1 on the next frame.
        pressed = false;
        GetComponent<Animation>().Play("joyStickDrop");
        vectorX = 0;
        vectorY = 0;
        img.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
    }



}
