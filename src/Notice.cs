/*
 * Timed message label: Show turns the label on with new text and restarts the timer, and Update
 * turns it off and blanks it once more than showTime seconds (1) have passed.
 */
using UnityEngine;


public class Notice : MonoBehaviour 
{
    const float showTime = 1;
    bool isShow = false;
    float t;
    void Start () {}
    public void Show(string s)
    {
        gameObject.GetComponent<UILabel>().enabled = true;
        gameObject.GetComponent<UILabel>().text = s;
        isShow = true;
        // Resetting the timer gives a message shown over an older one its own full second.
        t = 0;

    }
    void Update()
    { 
        if(isShow)
        {
            t +=Time.deltaTime;
            if(t>showTime)
            {
                gameObject.GetComponent<UILabel>().enabled=false;
                gameObject.GetComponent<UILabel>().text = " ";
                isShow = false;
                t = 0;
            }
        }
    }
}
