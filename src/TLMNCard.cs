/*
 * Represents one playing card: it stores its face data, swaps its image between face and back, and
 * animates its GameObject with iTween. Create fills the fields that Value and SetSprite read, so
 * it runs first. The hand, row and state properties only store what callers set.
 */
using UnityEngine;
using Assets.Scripts.MultiGame.GameTLMN;
using UnityEngine.UI;

public class TLMNCard : Card 
{
	public RectTransform rect;
	public Image imgCard;

	int value;
	bool isOnHand;
	int rowOrder;
	TLMNCardState state;

	public TLMNCard()
	{

	}

	public void Create (int _id, int _number, int _suite, Sprite _image)
	{
		id = _id;
		number = _number;
		suite = _suite;
		image = _image;
		// Sort key where rank outweighs suit, e.g. number 3, suite 2 gives 17. This holds only
		// while suite stays below 5.
		this.value = this.number * 5 + this.suite;

        this.state = TLMNCardState.Idle;
	}

	public void SetSprite()
	{
		imgCard.sprite = this.Image;
	}

	public void SetBackSprite(Sprite backSprite)
	{
		imgCard.sprite = backSprite;
	}

	public void Move(float x, float y, float time, bool isLocal)
	{
		iTween.MoveTo (this.gameObject, iTween.Hash("x", x, "y", y, "time", time, "isLocal", isLocal));
	}

	public void Move(float x, float y, float time, bool isLocal, string onCompleteFunction)
	{
		// When the tween ends, iTween calls the method named onCompleteFunction on this card's
		// GameObject.
		iTween.MoveTo (this.gameObject, iTween.Hash("x", x, "y", y, "time", time, "isLocal", isLocal, "oncomplete", onCompleteFunction, "oncompletetarget", gameObject));
	}

	public void MoveStart(float x, float y, float time, bool isLocal, string onStartFunction)
	{
		iTween.MoveTo (this.gameObject, iTween.Hash("x", x, "y", y, "time", time, "isLocal", isLocal, "onstart", onStartFunction, "onstarttarget", gameObject));
	}

	public void Move(float x, float y)
	{
		// Uses iTween's default duration and coordinate space.
		iTween.MoveTo (this.gameObject, iTween.Hash("x", x, "y", y));
	}

    public bool IsOnHand
    {
		get { return this.isOnHand; }
        set { this.isOnHand = value; }
    }

    public int Value
    {
		get { return this.value; }
        set { this.value = value;}
    }

    public TLMNCardState State
    {
		get { return this.state; }
        set { this.state = value; }
    }

	public int RowOrder
	{
		get{ return this.rowOrder;}
		set{ this.rowOrder = value;}
	}
}
