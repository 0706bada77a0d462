/*
 * Drives one draggable card in a hand of cards that all share the static GameMauBinh.arrCard
 * array. The card's id encodes its rank and suit. Dragging highlights nearby cards, and releasing
 * the card swaps its id with a card close enough to it. The static GameMauBinh.isMoveCard flag
 * allows dragging and is cleared while a swap animates. After a swap the objects snap back to
 * their home PosCard with swapped sprites, the hand is re-evaluated, and the new id order goes to
 * SendMessageSFS.SendFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardMauBinh : Card
{
	int indexCard;
	Vector2 posCard;
	public GameObject objSelect;
	bool isSelect;
	public AudioClip audioMoveCard;

	#region INITIALIZATION
	public CardMauBinh ()
	{
	}

	public CardMauBinh(int _id)
	{
		IdCard = _id;
	}
	#endregion

	public int IdCard {
		get {
			return Id;
		}
		set {
			Id = value;
			// Rank and suit are derived from the id, so id 22 gives Number 5 and Suite 2. Setting
			// the id is how a swap moves rank and suit between card objects.
			Number = Id / 4;
			Suite = Id % 4;
		}
	}

	public int IndexCard{
		get{
			return indexCard;
		}
		set{
			indexCard = value;
		}
	}

	public Vector2 PosCard{
		get{
			return posCard;
		}
		set{
			posCard = value;
		}
	}

	public int NumberCard {
		get{
			return Number;
		}
		set{
			Number = value;
		}
	}

	public int TypeCard {
		get{
			return Suite;
		}
		set{
			Suite = value;
		}
	}

	public void CreateCard(int id, int index){
		IdCard = id;
		indexCard = index;
	}

	public int SuiteCard {
		get {
			return Suite;
		}
		set {
			Suite = value;
		}
	}

	void OnMouseDown(){
		
	}

	void OnMouseDrag(){
		if (GameMauBinh.isMoveCard) {
			Vector2 temp = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
			transform.position = (Vector2)Camera.main.ScreenToWorldPoint(temp);
			MoveSelectCard(indexCard, transform.position);
			// Sets the dragged card's sibling index to 12 so that UI rendering draws it after
			// siblings with lower indices.
			transform.SetSiblingIndex(12);
			}
		}

	void OnMouseUp(){
		if (GameMauBinh.isMoveCard) {
			StartCoroutine (SearchCard (indexCard, transform.position));

		}
		}

	/// <summary>
	/// Highlights each other card whose home PosCard is within 0.5 horizontally and 1 vertically of
	/// the drag point, and clears the highlight on the rest. The loop always walks the first 13
	/// entries of arrCard.
	/// </summary>
	void MoveSelectCard (int index, Vector2 posMove)
	{
		for (int i = 0; i < 13; i++) {
			if (i != index && GameMauBinh.isMoveCard) {
				Vector2 distance = GameMauBinh.arrCard [i].PosCard - posMove;
				if (Mathf.Abs (distance.x) < 0.5f && Mathf.Abs (distance.y) < 1f) {
					GameMauBinh.arrCard [i].IsSelect = true;
				} else {
					GameMauBinh.arrCard [i].IsSelect = false;
				}
			}
		}
	}

	/// <summary>
	/// Sets only the flag. Unlike the IsSelect setter, it leaves objSelect's visibility unchanged.
	/// </summary>
	public void ActiveSelect(){
		isSelect = true;
	}

	public bool IsSelect {
		get {
			return isSelect;
		}
		set {
			isSelect = value;
			if (isSelect == true) {
				objSelect.SetActive (true);
			} else {
				objSelect.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Shows the highlight for one second, then hides it.
	/// </summary>
	IEnumerator ActiveSellectCard(){
		Debug.Log ("ActiveSelect");
		isSelect = true;
		objSelect.SetActive (true);
		yield return new WaitForSeconds (1f);
		isSelect = false;
		objSelect.SetActive (false);
	}

	/// <summary>
	/// Runs on release. It clears every highlight and swaps ids with a card that is in the same
	/// range MoveSelectCard uses.
	/// </summary>
	public IEnumerator SearchCard(int index, Vector2 posMove){
		bool isSwap = false;
		for (int i = 0; i < 13; i++) {
			GameMauBinh.arrCard [i].IsSelect = false;
			if (i != index && GameMauBinh.isMoveCard) {
				Vector2 distance = GameMauBinh.arrCard [i].PosCard - posMove;

				if (Mathf.Abs (distance.x) < 0.5f && Mathf.Abs (distance.y) < 1f) {
					SoundManager.instance.PlaySingle (audioMoveCard,0);
					// Blocks drags while the 0.2-second tweens run. The 0.4-second wait gives them
					// time to finish before the objects are snapped back.
					GameMauBinh.isMoveCard = false;
					int temp = GameMauBinh.arrCard [i].IdCard;
					GameMauBinh.arrCard [i].IdCard = GameMauBinh.arrCard [index].IdCard;
					GameMauBinh.arrCard [index].IdCard = temp;
					Vector2 tempPos = GameMauBinh.arrCard [i].PosCard;

					iTween.MoveTo (GameMauBinh.arrCard [index].gameObject, tempPos, 0.2f);
					iTween.MoveTo (GameMauBinh.arrCard [i].gameObject, GameMauBinh.arrCard [index].PosCard, 0.2f);

					yield return new WaitForSeconds (0.4f);

					// Sprites are looked up at id plus one, so card id 0 uses arrImage[1].
					GameMauBinh.arrCard [i].GetComponentInChildren<Image> ().sprite = GameMauBinh.arrImage [(GameMauBinh.arrCard [i].IdCard + 1)];
					GameMauBinh.arrCard [index].GetComponentInChildren<Image> ().sprite = GameMauBinh.arrImage [(GameMauBinh.arrCard [index].IdCard + 1)];
					// Each object returns to its own home slot. The swap is carried by the
					// exchanged ids and sprites, not by moving the objects.
					GameMauBinh.arrCard [i].transform.position = GameMauBinh.arrCard [i].PosCard;
					GameMauBinh.arrCard [index].transform.position = GameMauBinh.arrCard [index].PosCard;

					GameMauBinh.ShowTypeLimbs ();
					isSwap = true;
					GameMauBinh.isMoveCard = true;

					// Collects the ids in arrCard order, which is the hand's new arrangement, for
					// SendFinish.
					int[] listCard = new int[GameMauBinh.arrCard.Length];
					for (int j = 0; j < GameMauBinh.arrCard.Length; j++) {
						listCard [j] = GameMauBinh.arrCard [j].IdCard;
					}
					SendMessageSFS.SendFinish (listCard, false, GameMauBinh.myOrder);
				}
			}
		}
		// When no card was in range, the released card slides back to its home position over 0.5
		// seconds.
		if (isSwap == false) {
			iTween.MoveTo (GameMauBinh.arrCard [index].gameObject, GameMauBinh.arrCard [index].PosCard, 0.5f);
		}
	}

	void ShowTypeLimbs ()
	{
		RulesMauBinh.TypeMauBinh typeMauBinh = RulesMauBinh.CheckMauBinh (GameMauBinh.arrCard);
		// Limbs are only evaluated when CheckMauBinh returns NO_MAU_BINH. The first five cards
		// form limb 1, and limbs 2 and 3 come from RulesMauBinh.LimbsCard.
		if (typeMauBinh == RulesMauBinh.TypeMauBinh.NO_MAU_BINH) {
			CardMauBinh[] limbs1 = new CardMauBinh[5];
			for (int i = 0; i < 5; i++) {
				limbs1 [i] = GameMauBinh.arrCard [i];
			}
			CardMauBinh[] limbs2 = RulesMauBinh.LimbsCard (GameMauBinh.arrCard, 2);
			CardMauBinh[] limbs3 = RulesMauBinh.LimbsCard (GameMauBinh.arrCard, 3);
			RulesMauBinh.TypeLimbs typeLimbs1 = RulesMauBinh.CheckLimbsCard (limbs1);
			RulesMauBinh.TypeLimbs typeLimbs2 = RulesMauBinh.CheckLimbsCard (limbs2);
			RulesMauBinh.TypeLimbs typeLimbs3 = RulesMauBinh.CheckLimbs3 (limbs3);
			// Each limb's type enum value is used as an index into imgTypeLimbs.
			GameMauBinh.imgLimbs1.sprite = GameMauBinh.imgTypeLimbs[(int)typeLimbs1];
			GameMauBinh.imgLimbs2.sprite = GameMauBinh.imgTypeLimbs[(int)typeLimbs2];
			GameMauBinh.imgLimbs3.sprite = GameMauBinh.imgTypeLimbs[(int)typeLimbs3];
			Text compareCard = GameObject.Find ("compareCard").GetComponent<Text> ();
			// The text is cleared only when CompareLimbs returns 1 or 0 for limb 1 against limb 2
			// and for limb 2 against limb 3. Any other result shows the warning.
			if (RulesMauBinh.CompareLimbs (limbs1, limbs2) == 1 || RulesMauBinh.CompareLimbs (limbs1, limbs2) == 0) {
				if(RulesMauBinh.CompareLimbs (limbs2, limbs3) == 1 || RulesMauBinh.CompareLimbs (limbs2, limbs3) == 0){
					compareCard.text = string.Empty;
				}else{
					compareCard.text = "Binh lủng";
				}

			} else {
				compareCard.text = "Binh lủng";
			}
		}
	}
}
