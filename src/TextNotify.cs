/*
 * Shows a floating text notification that drifts by an offset, grows toward a scale factor and
 * then destroys its own game object. SetNotify hides the background and runs a grow-then-fade
 * animation; ShowNotify shows the background and runs a delayed move-and-grow one. Both animations
 * split time into frame equal waits.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextNotify : MonoBehaviour {
    public Text text;
    /// <summary>
    /// Total seconds for one animation loop, spread over frame steps.
    /// </summary>
    public float time;
    public Vector3 pos;
    public int frame;
    public float scale;
    public GameObject objBackGround;

	void Start () {
        text.color = new Color(text.color.r, text.color.g, text.color.b, 1);
    }
    void Update()
    {
    }

    //hiệu ứng
    private IEnumerator AnimationText()
    {
        // Growth is relative to the starting x scale: each step adds (scale - 1) * mScale / frame,
        // so a start of 1 with scale 2 reaches 2 after frame steps.
        float mScale = transform.localScale.x;
        Vector3 disPos = pos;
        for (int i = 0; i < frame; i++){
            yield return new WaitForSeconds(time / frame);
            text.color = new Color(text.color.r, text.color.g, text.color.b, 1);
            transform.position += disPos / frame;
            transform.localScale += new Vector3((scale - 1) * mScale / frame, (scale - 1) * mScale / frame, (scale - 1) * mScale / frame);
        }
        // Counting up by 5 gives about frame / 5 fading steps; with frame 10 the alpha goes 1 then
        // 0.5, while moving and growing continue.
        for (int i = 0; i < frame;)
        {
            yield return new WaitForSeconds(time/frame);
            text.color = new Color(text.color.r, text.color.g, text.color.b, 1f - (float)i / frame);
            transform.position += disPos / frame;
            transform.localScale += new Vector3((scale - 1) * mScale / frame, (scale - 1) * mScale / frame, (scale - 1) * mScale / frame);
            i += 5;
        }
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    //setter value
    public void SetNotify(string _strNotify, Color _colorNotify, Vector3 posMove, float scale)
    {
        objBackGround.SetActive(false);
        text.text = _strNotify;
        text.color = _colorNotify;
        pos = posMove;
        this.scale = scale;
        StartNotify();
    }

    //goi notify
    public void StartNotify()
    {
        // The object is activated first so the coroutine can run on it.
        gameObject.SetActive(true);
        StartCoroutine(AnimationText());
    }

    //Hien thi Notify
    public void ShowNotify(string _strTextNotify, Color _colorNotify, Vector3 posMove, float scale)
    {
        objBackGround.SetActive(true);
        text.text = _strTextNotify;
        text.color = _colorNotify;
        pos = posMove;
        this.scale = scale;
        StartCoroutine(AnimationMoveNotify());
    }

    //Chay hien thi
    private IEnumerator AnimationMoveNotify()
    {
        float mScale = transform.localScale.x;
        Vector3 disPos = pos;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < frame; i++)
        {
            yield return new WaitForSeconds(time / frame);
            transform.position += disPos / frame;
            // With frame 20, integer division makes growth start at i = 3, so only 17 of the 20
            // steps scale up.
            if (i > frame / 10)
            {
                transform.localScale += new Vector3((scale - 1) * mScale / frame, (scale - 1) * mScale / frame, (scale - 1) * mScale / frame);
            }
        }
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
