using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The three-card panel: shows the faces of the cards drawn.
/// </summary>
public class EventCaoBai : MonoBehaviour
{
    public int eventId;
    public int eventType;
    public string gameKey;
    public Image[] imgCards;

    public void ShowEventThreeCard(List<int> cards)
    {
        for (int i = 0; i < cards.Count; i++)
        {
            imgCards[i].sprite = Resources.Load("Deck/" + cards[i], typeof(Sprite)) as Sprite;
        }
    }
}
