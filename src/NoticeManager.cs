using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives across scenes and shows the tables' notices: an object for a while, a text flying up, a
/// money text counting, and the effect prefabs by number.
/// </summary>
public class NoticeManager : MonoBehaviour
{
    public static NoticeManager instance;
    public List<GameObject> effects;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Shows the object, and hides it after the time unless it stays.
    /// </summary>
    public void Appear(GameObject obj, bool isStay, float time)
    {
        obj.SetActive(true);
        if (!isStay)
        {
            HideObj(obj, time);
        }
    }

    public void Appear(GameObject obj, string text, Vector3 position, bool isStay, float time)
    {
        obj.transform.GetComponentInChildren<Text>().text = text;
        obj.transform.position = position;
        Appear(obj, isStay, time);
    }

    public void EffectChangeValueMoney(bool isIncrease, Text text, long money)
    {
        new EffectSimple().EffectChangeValueMoney(isIncrease, text, money, this);
    }

    public void HideObj(GameObject obj, float time)
    {
        StartCoroutine(Hide(obj, time));
    }

    IEnumerator Hide(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }

    /// <summary>
    /// Shows the object at the start position and moves it up (or down) by the distance; it is
    /// hidden after the time.
    /// </summary>
    public void Move(GameObject obj, float distance, float time, bool isUp, Vector3 startPosition, bool isLocal)
    {
        obj.SetActive(true);
        if (isLocal)
        {
            obj.transform.localPosition = startPosition;
        }
        else
        {
            obj.transform.position = startPosition;
        }
        iTween.MoveTo(obj, iTween.Hash("y", startPosition.y + (isUp ? distance : -distance), "time", time, "islocal", isLocal));
        HideObj(obj, time);
    }

    public void Move(GameObject obj, string text, float distance, float time, bool isUp, Vector3 startPosition, bool isLocal)
    {
        obj.transform.GetComponentInChildren<Text>().text = text;
        Move(obj, distance, time, isUp, startPosition, isLocal);
    }

    public void ShowEffect(int type, Vector3 position, bool isStay, float time)
    {
        ShowEffect(type, position, null, isStay, time);
    }

    /// <summary>
    /// Puts the effect prefab of that number at the position (under the parent when one is given),
    /// for the time unless it stays.
    /// </summary>
    public void ShowEffect(int type, Vector3 position, GameObject parent, bool isStay, float time)
    {
        GameObject effect = Instantiate(effects[type], position, Quaternion.identity) as GameObject;
        if (parent != null)
        {
            effect.transform.SetParent(parent.transform);
        }
        if (!isStay)
        {
            StartCoroutine(DestroyLater(effect, time));
        }
    }

    IEnumerator DestroyLater(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(obj);
    }
}
