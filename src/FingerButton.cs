/*
 * Button that times a press-and-hold. While held, it adds frame time and vibrates the device, and
 * sets isEnd after five seconds. Letting go before then sets isFail. Once isEnd is true, Update
 * stops reading input.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class FingerButton : Button
{
    public bool isPress;
    public bool isEnd;
    public bool isFail;
    public bool isStarted;
    private float time;
    public void Update()
    {
        if (isEnd)
            return;
        if (IsPressed())
        {
            if (time == 0)
            {
            }

            time += Time.deltaTime;
            Handheld.Vibrate();

            isPress = true;
            if (time >= 5)
            {
                isEnd = true;
            }
        }
        else
        {
            if (time > 0)
            {
                isFail = true;
            }
            isPress = false;
            time = 0;
        }
    }
}
