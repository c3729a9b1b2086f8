// Stand-in for the NGUI widgets (not NGUI itself): labels, sprites, button sounds and sliders with
// the members src/ calls. A click is NGUI's OnClick message and a drag its OnDrag(Vector2); the
// host sends both. Nothing is drawn: the host's "show" prints what a player would see.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIButtonSound : MonoBehaviour
{
    public float volume = 1;
}

public class UISlider : MonoBehaviour
{
    // Gets OnSliderChange(value) on each change, as NGUI sends it.
    public GameObject eventReceiver;
    float value = 1;

    public float sliderValue
    {
        get { return value; }
        set
        {
            if (this.value == value) return;
            this.value = value;
            if (eventReceiver != null) eventReceiver.SendMessage("OnSliderChange", value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
