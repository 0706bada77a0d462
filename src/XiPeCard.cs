/*
 * Shows one playing card. Setting IdCard splits the id into Number and Suite, and the sprite comes
 * from GameXiPe.listImgCard, with index 52 used by SetCardDefault and CloseCard. Opening and
 * closing are flip animations: the card is squashed to zero width, its sprite is swapped midway,
 * and then it is widened again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class XiPeCard : Card {

    public Image imgCard;
    public XiPeCard(int _id) {
    }
    public int IdCard {
        get { return Id; }
        set {
            Id = value;
            // Four consecutive ids share one Number; for example, id 13 gives Number 3 and Suite
            // 1.
            Number = Id / 4;
            Suite = Id % 4;
        }
    }
    public void SetImageCard() {
        imgCard.sprite = GameXiPe.listImgCard[id%52];
    }

    public void SetImgCardGray() {
        imgCard.color = Color.gray;
    }

    public void SetImgCardWhite() {
        imgCard.color = Color.white;
    }

    //open card
    public void OpenCardXiPe() {
        StartCoroutine(OpenCard());
    }

    IEnumerator OpenCard() {
        // The 0.5 s wait outlasts this 0.4 s squash, so the sprite changes while the card is
        // edge-on.
        iTween.ScaleTo(gameObject, new Vector3(0, 1, 1), 0.4f);
        yield return new WaitForSeconds(0.5f);
        imgCard.sprite = GameXiPe.listImgCard[id % 52];
        iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.6f);
    }

    //new game
    public void SetCardDefault() {
        imgCard.sprite = GameXiPe.listImgCard[52];
    }

    void OnMouseDown() {
        XiPeSendMessageSFS.SendOpenCard(4);
    }
    //close card 

    public void CloseCardXiPe() {
        // Unity cannot start a coroutine on an inactive object, so hidden cards are left as they
        // are.
        if (gameObject.activeSelf) {
            StartCoroutine(CloseCard());
        }
    }

    IEnumerator CloseCard() {
        iTween.ScaleTo(gameObject, new Vector3(0, 1, 1), 0.4f);
        yield return new WaitForSeconds(0.5f);
        imgCard.sprite = GameXiPe.listImgCard[52];
        iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.6f);
    }

}
