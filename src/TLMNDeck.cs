/*
 * Creates and owns the card objects of a deck and resets them between games. LoadDeck instantiates
 * the cards under the stack object, hidden, and Restart returns each one to the stack face down.
 * The Cards property hands out the list itself, so any caller that changes it changes the deck.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.MultiGame.GameTLMN;

public class TLMNDeck : MonoBehaviour
{
    public TLMNCard cardPrefab;

    /// <summary>
    /// card stack
    /// </summary>
    public GameObject cardObject;

    /// <summary>
    /// card back
    /// </summary>
    public Sprite cardBack;

    /// <summary>
    /// Cards that player has
    /// </summary>
    private List<TLMNCard> cards;

    void Awake()
    {
        cards = new List<TLMNCard>();
    }

    public void LoadDeck(int[] numbers)
    {
        // Thirteen ranks times four suits gives id = i*4 + j, running from 0 to 51, and the sprite
        // loaded is id+1. For example, i 2 and j 3 give id 11 and sprite Deck/12. numbers needs at
        // least 13 entries, and each call appends another 52 cards.
        for (int i = 0; i < 13; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                int id = i * 4 + j;
                Sprite image = Resources.Load("Deck/" + (id + 1), typeof(Sprite)) as Sprite;
                TLMNCard card = Instantiate(cardPrefab, cardObject.transform.position, Quaternion.identity) as TLMNCard;
                card.transform.SetParent(cardObject.transform);
                card.rect.localScale = new Vector3(1, 1, 1);
                card.Create(id, numbers[i], j + 1, image);
                card.gameObject.SetActive(false);
                cards.Add(card);
            }
        }
    }

    public void Restart()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].transform.parent = cardObject.transform;
            cards[i].transform.position = cardObject.transform.position;
            cards[i].rect.localScale = new Vector3(1, 1, 1);
            cards[i].State = TLMNCardState.Idle;
            cards[i].SetBackSprite(cardBack);
            cards[i].gameObject.SetActive(false);
        }
    }

    public List<TLMNCard> Cards
    {
        get { return cards; }
        set { cards = value; }
    }
}
