/*
 * Opponent seats render the cards the game reports for them as Unity UI objects, and static
 * helpers package player actions as SmartFox messages. Each card method instantiates the objCard
 * prefab, places it under one of the seat's containers at the seat's own position, copies Id,
 * Number, Suite and Image from the incoming Card, and tweens it to a computed local position.
 * Every created card is recorded twice: in the seat's list (cardHits or cardCattes) and in
 * gameCatte.cardOnTables.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CatteOpponent : CattePlayer
{
	//Constructor
	public CatteOpponent ()
	{
	}


	/// <summary>
	/// Init hides the timer, host and ready markers before the seat is marked occupied; live starts
	/// false for a newly assigned opponent.
	/// </summary>
	public override void SetPlayer (string _idUser, int _order)
	{
		this.Init ();
		this.IsEmpty = false;
		this.IdUser = _idUser;
		this.order = _order;
		this.live = false;
	}

	/// <summary>
	/// The new card starts at the seat's position and moves into the hit row; its face sprite is
	/// applied only when show is true.
	/// </summary>
	public override CatteCard HitCard (Card card, bool show)
	{

		CatteCard catteCard = Instantiate( objCard , new Vector3(0, 0, 0), Quaternion.identity) as CatteCard;
		int cardHitSize = this.CardHits.Count;

		float x = 0;
		float y = 0;
		// The first x is computed from the count before this card is added, e.g. 2 existing cards
		// give x = 30, but ChangePositionCard below assigns a new centred position to the whole
		// row.
		x = (cardHitSize/2.0f) * 30;

		catteCard.name = catteCard.number.ToString();
		catteCard.transform.parent = objCardHits.transform;
		catteCard.localPos = new Vector2(x, y);
		catteCard.state = CatteCardState.Hit;
		catteCard.rectTranform.position = rectTransform.position;
		catteCard.rectTranform.localScale = CatteConstants.SCALE_CARD;
		catteCard.Id = card.Id;
		catteCard.Number = card.Number;
		catteCard.Suite = card.Suite;
		catteCard.Image = card.Image;

		if(show){
			catteCard.GetComponent< Image >().sprite = catteCard.Image;
		}
		catteCard.Move(x, y , 1, true);
		this.cardHits.Add(catteCard);

		// thay đổi vị trí lá bài vừa bốc
		this.ChangePositionCard( this.cardHits , 30);	

		// Registering with gameCatte.cardOnTables as well as cardHits lets the game track every
		// card on the table, not only this seat's.
		this.gameCatte.cardOnTables.Add(catteCard);

		return catteCard;
	}

	/// <summary>
	/// Creates a pair, a face-down card at local (2, 0) with no card data and a face-up card at
	/// (-2, 0) carrying the given card, both under objCardCattes.
	/// </summary>
	public override CatteCard ShowCard( Card card)
	{
		CatteCard catteCard = Instantiate( objCard , new Vector3(0, 0, 0), Quaternion.identity) as CatteCard;
		CatteCard catteCardHide = Instantiate( objCard , new Vector3(0, 0, 0), Quaternion.identity) as CatteCard;
		catteCardHide.name = "CardHide";
		catteCardHide.transform.parent = objCardCattes.transform;
		catteCardHide.localPos = new Vector2(2f, 0);
		catteCardHide.state = CatteCardState.Hit;
		catteCardHide.rectTranform.position = rectTransform.position;
		catteCardHide.rectTranform.localScale = CatteConstants.SCALE_CARD;

		catteCard.name = "CardShow";
		catteCard.transform.parent = objCardCattes.transform;
		catteCard.localPos = new Vector2(-2f, 0);
		catteCard.state = CatteCardState.Hit;
		catteCard.rectTranform.position = rectTransform.position;
		catteCard.rectTranform.localScale = CatteConstants.SCALE_CARD;
		catteCard.Id = card.Id;
		catteCard.Number = card.Number;
		catteCard.Suite = card.Suite;
		catteCard.Image = card.Image;
		
		catteCard.GetComponent< Image >().sprite = catteCard.Image;

		catteCardHide.Move(catteCardHide.localPos.x, catteCardHide.localPos.y, 1, true);
		catteCard.Move(catteCard.localPos.x, catteCard.localPos.y , 1, true);

		//Lưu lại vào circle
		this.cardCattes.Add(catteCardHide);
		this.cardCattes.Add(catteCard);

		this.gameCatte.cardOnTables.Add(catteCardHide);
		this.gameCatte.cardOnTables.Add(catteCard);

		return catteCard;
	}

	/// <summary>
	/// Lays out the given cards face up in one row centred on the seat, each spaced 30 apart; an
	/// empty list adds nothing.
	/// </summary>
	public override void ShowAllCard(List<CatteCard> cards)
	{
		
		
		int arrSize = cards.Count;
		float y  = 0;
		// For 3 cards start is -30, so the cards land at -30, 0 and 30.
		float start = -(arrSize-1.0f)/2 * 30;
		for(int i = 0; i < arrSize; i++)
		{
			CatteCard catteCard = (CatteCard)Instantiate(objCard, new Vector3(0, 0, 0), Quaternion.identity);
			catteCard.transform.SetParent( objCardHits.transform );

			///Set location
			catteCard.rectTranform.position = rectTransform.position;
			catteCard.rectTranform.localScale = CatteConstants.SCALE_CARD;
			
			float x = 0;
			x = start + i*30;
			catteCard.localPos = new Vector2(x, y);
			catteCard.ready = false;
			catteCard.state = CatteCardState.Hit;
			
			Card card = cards[i];
			catteCard.Number = card.Number;
			catteCard.Id = card.Id;
			catteCard.Suite = card.Suite;
			catteCard.Image = card.Image;
			catteCard.name = catteCard.number.ToString();
			catteCard.GetComponent< Image >().sprite = catteCard.image;
			this.cardHits.Add(catteCard);
			
			catteCard.Move(catteCard.localPos.x, catteCard.localPos.y, 1, true);
			this.gameCatte.cardOnTables.Add(catteCard);
		}

	}



}

/// <summary>
/// Each static method builds a new SFSObject, adds the action's fields, and sends it through
/// SmartFoxConnection.SendReadyMsg under a fixed command name.
/// </summary>
public class CatteSFSRequest : MonoBehaviour {
	
	
	public static void SendBuzz()
	{
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		
		SmartFoxConnection.SendReadyMsg(sfsObject, "BPlayerBuzz");
	}
	
	public static void SendReady(int order)
	{
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		
		
		// The sender's seat order travels with the ready command; SendBuzz and SendStartGame send
		// an empty object.
		sfsObject.PutInt("OrderPlayer", order);
		
		SmartFoxConnection.SendReadyMsg(sfsObject, "BPlayerReady");
	}
	
	public static void SendStartGame()
	{
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		
		SmartFoxConnection.SendReadyMsg( sfsObject, "BPlayerStartGame" );
	}
	
	public static void SendHitCard(int orderPlayer, int idCard)
	{
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		
		sfsObject.PutInt("OrderPlayer", orderPlayer);
		sfsObject.PutInt("IdCard", idCard);
		
		SmartFoxConnection.SendReadyMsg(sfsObject, "CatteHitCard");
	}
	
	public static void SendShowCard(int orderPlayer, int idCard)
	{
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		
		sfsObject.PutInt("OrderPlayer", orderPlayer);
		sfsObject.PutInt("IdCard", idCard);
		
		SmartFoxConnection.SendReadyMsg(sfsObject, "CatteShowCard");
	}
	
	public static void SendLeaveRoom(string idUser)
	{
		Sfs2X.Entities.Data.SFSObject sfsObject = new Sfs2X.Entities.Data.SFSObject();
		
		sfsObject.PutUtfString("IdUser", idUser);
		
		SmartFoxConnection.SendReadyMsg(sfsObject, "PlayerLeaveRoom");
	}
	
	
}
