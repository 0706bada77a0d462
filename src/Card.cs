using UnityEngine;

/// <summary>
/// A playing card: its id, number, suit and face.
/// </summary>
public class Card : MonoBehaviour
{
    public int id;
    public int number;
    public int suite;
    public Sprite image;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Number
    {
        get { return number; }
        set { number = value; }
    }

    public int Suite
    {
        get { return suite; }
        set { suite = value; }
    }

    public Sprite Image
    {
        get { return image; }
        set { image = value; }
    }
}
