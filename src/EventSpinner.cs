using UnityEngine;

/// <summary>
/// The lucky wheel panel: a random slot, and the wheel turned to it.
/// </summary>
public class EventSpinner : MonoBehaviour
{
    const int SLOTS = 8;
    public int eventId;
    public int eventType;
    public string gameKey;
    public GameObject wheel;

    public int RandomNumber()
    {
        return Random.Range(0, SLOTS);
    }

    public void StartGame(int number)
    {
        iTween.RotateTo(wheel, new Vector3(0, 0, number * 360f / SLOTS), 3);
    }
}
