/*
 * Turns touches on an on-screen stick into a direction and angle, and rotates an indicator image
 * to match. The shoot button's area is excluded from the stick. Start caches two screen-space
 * rectangles, and Update reads touches only while the pointer-enter event has set pressed.
 * touchOverObject tests a point against both rectangles, and the shoot handlers set the fire
 * flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoyStickGun : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool pressed;
    public GameObject img;
    public float vectorY;
    public float vectorX;
    public Canvas canvas;
    public int fire = 0;
    public bool mgFire = false;
    public float angle;
    private float yMin, yMax, xMin, xMax;
    public Button shootB;
    private float yMinB, yMaxB, xMinB, xMaxB;

    // Use this for initialization
    void Start()
    {
        // Rect sizes are in canvas units, and multiplying by scaleFactor turns them into screen
        // pixels so they can be compared with touch positions. The bounds treat the transform
        // position as the rect's centre.
        RectTransform rt = GetComponent<RectTransform>();
        float sizeX = rt.rect.width * canvas.scaleFactor;
        float sizeY = rt.rect.height * canvas.scaleFactor;

        xMin = this.transform.position.x - 0.5f * sizeX;
        xMax = this.transform.position.x + 0.5f * sizeX;
        yMin = this.transform.position.y - 0.5f * sizeY;
        yMax = this.transform.position.y + 0.5f * sizeY;


        RectTransform rtB = shootB.GetComponent<RectTransform>();
        float sizeXb = rtB.rect.width * canvas.scaleFactor;
        float sizeYb = rtB.rect.height * canvas.scaleFactor;

        // The shoot button's rectangle uses the button's size but is centred on this object's
        // position.
        xMinB = this.transform.position.x - 0.5f * sizeXb;
        xMaxB = this.transform.position.x + 0.5f * sizeXb;
        yMinB = this.transform.position.y - 0.5f * sizeYb;
        yMaxB = this.transform.position.y + 0.5f * sizeYb;


    }

    // Update is called once per frame
    void Update()
    {
        if (pressed)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (touchOverObject(Input.GetTouch(i).position))
                {
                    // The offset from the centre is divided by the full width, so a touch at the
                    // right edge gives 0.5. For example, with a width of 200 px, a touch 100 px
                    // right of centre gives vectorX 0.5.
                    vectorX = (Input.GetTouch(i).position.x - this.transform.position.x) / (GetComponent<RectTransform>().rect.width * canvas.scaleFactor);
                    vectorY = (Input.GetTouch(i).position.y - this.transform.position.y) / (GetComponent<RectTransform>().rect.height * canvas.scaleFactor);
                    // Atan2 returns radians in the range -π to π, with 0 pointing right.
                    angle = Mathf.Atan2(vectorY, vectorX);
                    // Converts radians to degrees and subtracts 90. For example, a touch straight
                    // up gives π/2, which becomes 90° and then 0°, so the image's rest pose points
                    // up.
                    img.transform.eulerAngles = new Vector3(0, 0, -90 + angle * 360 / (Mathf.PI * 2));
                }
            }
        }
    }

    public bool touchOverObject(Vector2 touchPos)
    {
        // The comparisons are strict, so a touch exactly on an edge counts as outside.
        if (touchPos.x < xMax && touchPos.x > xMin && touchPos.y > yMin && touchPos.y < yMax)
        {
            if (!(touchPos.x < xMaxB && touchPos.x > xMinB && touchPos.y > yMinB && touchPos.y < yMaxB))
            {
                return true;
            }

        }

        return false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Only pressed is cleared here. vectorX, vectorY and angle keep their last values.
        pressed = false;
    }

    public void shootClicked()
    {
        mgFire = true;
        fire = 1;
        // Needs an Animation component on this object that has a clip named "joyStickGun".
        GetComponent<Animation>().Play("joyStickGun");
    }

    public void shootClickedEnd()
    {
        mgFire = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        mgFire = true;
        pressed = true;
    }


}
