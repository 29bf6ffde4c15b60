/*
 * Scrolls a tip text across a bar sized to the camera width. Each pass starts at the right edge
 * and ends once the text has fully passed the left edge. showTip and hideTip switch between two
 * phases. In the visible phase the scroll repeats showMessageCount times; the hidden phase lasts
 * secondsOff seconds. Start calls both, so the first tip appears only after one hidden period.
 */
using UnityEngine;

public class MissionTip : MonoBehaviour
{
    public Camera cam;
    public TextMesh text;
    public GameObject tipBar;
    private Vector3 startPos;
    private Vector3 endPos;
    public float speed = 0.1f;
    private float increment;
    private float timePassed;
    public int showMessageCount = 3;
    public float secondsOff = 90;
    private int messageShowedCount;

    private bool visible = true;


	void Start ()
    {
        float vertHeight = cam.orthographicSize * 2;
        // The width follows from the orthographic height and the screen aspect; size 5 on
        // 1920×1080 gives 10 tall and 17.78 wide.
        float horizWidth = vertHeight* Screen.width / Screen.height;

        tipBar.transform.localScale = new Vector3(horizWidth, 0.5f, 1);

        startPos = new Vector3(horizWidth/2, text.transform.localPosition.y, text.transform.localPosition.z);
        endPos = new Vector3(-(horizWidth / 2)-getTextSize(), text.transform.localPosition.y, text.transform.localPosition.z);


        showTip();
        hideTip();
	}

    void showTip()
    {
        text.gameObject.SetActive(true);
        tipBar.gameObject.SetActive(true);

        text.text = "Aqui vem o texto falando sobre a missao atual";
        // The end is measured again for the text just set.
        endPos.x = -startPos.x - getTextSize();
        text.transform.localPosition = startPos;
        visible = true;

        increment = 0;
        messageShowedCount = 0;
    }

    void hideTip()
    {
        text.gameObject.SetActive(false);
        tipBar.gameObject.SetActive(false);

        timePassed = 0;

        visible = false;
    }

    private float getTextSize()
    {
        TextSize ts = new TextSize(text);
        return ts.getTextWidth(text.text);
    }

	// Update is called once per frame
	void Update ()
    {
        timePassed += Time.deltaTime;

        if (visible)
        {
            text.transform.localPosition = Vector3.Lerp(startPos, endPos, increment);
            // speed is the fraction of a pass per second, so the default 0.1 takes 10 s per pass.
            increment += speed * Time.deltaTime;

            // Each completed pass jumps back to the start and counts one showing.
            if (increment > 1)
            {
                messageShowedCount++;

                text.transform.localPosition = startPos;
                increment = 0;
            }

            if (messageShowedCount >= showMessageCount)
            {
                hideTip();
            }
        }
        else
        {
            // timePassed also grows while visible, but hideTip resets it, so the hidden time is
            // counted from the hide.
            if (timePassed >= secondsOff)
                showTip();
        }
        
	}
}
