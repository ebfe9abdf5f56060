// Stand-in for EasyTouch: a button that raises On_ButtonPress while the host holds it, and a joystick that turns its transform.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public delegate void ButtonPressHandler(string buttonName);
    public static event ButtonPressHandler On_ButtonPress;

    public string buttonName = "Fire";

    void Update()
    {
        if (Input.GetButton(buttonName) && On_ButtonPress != null)
        {
            On_ButtonPress(buttonName);
        }
    }
}

public class EasyJoystick : MonoBehaviour
{
    public Vector2 speed;
    public string joystickName = "Joystick";
    public Transform XAxisTransform;

    void Update()
    {
        if (XAxisTransform)
        {
            XAxisTransform.Rotate(new Vector3(0, Input.GetAxis(joystickName) * speed.x * Time.deltaTime, 0));
        }
    }
}
