/*
 * Builds one group of chip images. SetMoneyTo records a chip type and a count, then creates that
 * many chip children, each showing listImgChip[type], so type must be a valid index into that
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MoneyTo : MonoBehaviour{

    public int type;
    public int number;
    public GameObject pfChip;
    public List<Sprite> listImgChip;

    public void SetMoneyTo(int _type , int _number)
    {
        type = _type;
        number = _number;        
        CloneChip();
    }

    void CloneChip()
    {
        for(int i = 0; i < number; i++)
        {
            GameObject chip = Instantiate(pfChip) as GameObject;
            chip.transform.parent = this.transform;
            chip.transform.localScale = new Vector3(1,1,1);
            chip.GetComponent<Image>().sprite = listImgChip[type];
        }
    }
}
