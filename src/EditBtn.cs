/*
 * Switches the mine-information subpage into edit mode by hiding its Mask and showing its save
 * button, both found by fixed paths two levels up.
 */
using UnityEngine;

public class EditBtn : MonoBehaviour
{
    public void Edit() {
        ButtonAudio.Instanse().Play();
        GameObject SaveBtn = transform.parent.parent.Find("TaldeVik/ScrollView/SubPageContainer/MineInformation(Clone)/SpriteSave").gameObject  ;
        GameObject Mask = transform.parent.parent.Find("TaldeVik/ScrollView/SubPageContainer/MineInformation(Clone)/Mask").gameObject;
        Mask.SetActive(false);
        SaveBtn.SetActive(true);
    }
}
