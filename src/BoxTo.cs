/*
 * Turns a money amount into groups of chip images and animates the box that holds them. AddMoneyTo
 * clears earlier groups, then creates one MoneyTo child per nonzero decimal digit of the amount in
 * thousands, using the digit's position as the chip type. CreateBoxTo and MoveBoxToWin then tween
 * the box for one second and destroy it one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoxTo : MonoBehaviour {

    public long mMoney;
    public MoneyTo pfMoneyTo;
    public List<MoneyTo> listMoneyTo = new List<MoneyTo>();
    public int numberChip = 4;   

    public void AddMoneyTo(long _money){
        DestroyMoneyTo();
        // Anything below 1000 is dropped. With numberChip 4 and 1,234,000, a is 1234, which gives
        // 4 chips of type 0, 3 of type 1 and 2 of type 2; the leftover 1 becomes one chip of type
        // 3.
        long a = _money / 1000;
        for (int i = 0; i < (numberChip - 1); i++)
        {
            long mod = a % 10;
            if (mod != 0)
            {
                MoneyTo money = Instantiate(pfMoneyTo) as MoneyTo;
                money.gameObject.transform.parent = this.transform;
                money.transform.localScale = new Vector3(1,1,1);
                money.SetMoneyTo(i, (int)mod);
                listMoneyTo.Add(money);
            }
            a = a / 10;
        }
        // Everything above the counted digits goes into the highest type, so 25,000,000 yields 25
        // chips of type 3.
        if (a > 0)
        {
            MoneyTo money = Instantiate(pfMoneyTo) as MoneyTo;
            money.gameObject.transform.parent = this.transform;
            money.transform.localScale = new Vector3(1,1,1);
            money.SetMoneyTo(numberChip - 1, (int)a);
            listMoneyTo.Add(money);
        }

    }

    public void CreateBoxTo(long _money)
    {
        AddMoneyTo(_money);
        // Keeps the current z, so only x and y travel to the origin.
        Vector3 desPos = new Vector3(0, 0, this.transform.position.z);

        iTween.MoveTo(this.gameObject, desPos, 1);
        StartCoroutine(DestroyBoxTo(1));
    }

    public void MoveBoxToWin(Vector3 pos , long _money)
    {
        AddMoneyTo(_money);
        iTween.MoveTo(this.gameObject, pos, 1);
        StartCoroutine(DestroyBoxTo(1));
    }

    IEnumerator DestroyBoxTo(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }

    void DestroyMoneyTo()
    {
        
        // Destroys each group's GameObject before the list is emptied, so no chip groups from an
        // earlier amount remain.
        while (listMoneyTo.Count > 0)
        {
            Destroy(listMoneyTo[0].gameObject);
            listMoneyTo.RemoveAt(0);
        }
        listMoneyTo = new List<MoneyTo>();

    }

}
