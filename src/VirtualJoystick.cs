/*
 * On-screen joystick. Pointer down and drag turn the touch position into an input vector of length
 * at most 1 and move the knob image to match, and pointer up resets both. Readers get the touch
 * values, or the Horizontal and Vertical input axes when the touch value is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler {
    private Image bgImg;
    private Image joystickImg;
    private Vector3 inputVector;
    private Vector2 size;
    /// <summary>
    /// Hides the knob while the stick is released.
    /// </summary>
    public bool hideIfZero;
	private string pointerID = string.Empty;
	private Vector2 newPos = new Vector2();

    // Use this for initialization
    void Start() {
        bgImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();
        size = GetComponent<RectTransform>().rect.size;
        if (hideIfZero) {
            joystickImg.enabled = false;
        }
    }
    public void OnPointerDown(PointerEventData pos) {
        OnDrag(pos);
    }

    public void OnPointerUp(PointerEventData pos) {
        inputVector = Vector3.zero;
        joystickImg.rectTransform.anchoredPosition = Vector3.zero;
        if (hideIfZero) {
            joystickImg.enabled = false;
        }
    }

    /// <summary>
    /// The local point is divided by the stick size and doubled: on a 200x200 stick, a touch at
    /// (50, 0) gives x 0.5 and moves the knob to 50. Longer vectors are normalized, so (100, 100)
    /// becomes about (0.71, 0.71).
    /// </summary>
    public void OnDrag(PointerEventData pos) {
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                bgImg.rectTransform, pos.position, pos.pressEventCamera, out newPos)) {
            newPos.x = newPos.x / size.x;
            newPos.y = newPos.y / size.y;
            
            inputVector = new Vector3(newPos.x*2, newPos.y*2,0);
            inputVector = (inputVector.magnitude > 1) ? inputVector.normalized : inputVector;
            joystickImg.rectTransform.anchoredPosition = new Vector3(inputVector.x*(size.x/2),
                inputVector.y*(size.y/2));
            if (hideIfZero) {
                joystickImg.enabled = true;
            }
        }
    }

    public float Horizontal() {
        if (inputVector.x != 0) 
            return inputVector.x;
        else
            return Input.GetAxis("Horizontal");
    }

    public float Vertical() {
        if (inputVector.y != 0)
            return inputVector.y;
        else
            return Input.GetAxis("Vertical");
    }

    /// <summary>
    /// Snaps each axis to -1, 0 or 1 with a 0.1 dead zone and puts the vertical value in z. The
    /// touch branch is chosen by x alone, so a touch with x exactly 0 reads the input axes.
    /// </summary>
    public Vector3 OneValue() {
        if (inputVector.x != 0)
            return new Vector3(Mathf.Abs(inputVector.x) < 0.1f ? 0 : Mathf.Sign(inputVector.x), 0,
                Mathf.Abs(inputVector.y) < 0.1f ? 0 : Mathf.Sign(inputVector.y));
        else {
            return new Vector3(Mathf.Abs(Input.GetAxis("Horizontal")) < 0.1f ? 0 : Mathf.Sign(Input.GetAxis("Horizontal")), 0,
                Mathf.Abs(Input.GetAxis("Vertical")) < 0.1f ? 0 : Mathf.Sign(Input.GetAxis("Vertical")));
        }
    }
}
