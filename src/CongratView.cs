/*
 * Switches a blueprint reward popup between three layouts by toggling GameObjects: a new part, a
 * duplicated part, and an open-all summary. ShowDuplicated and ShowOpenAll pick which groups are
 * visible. They also swap the confirm button's localized label and its icon between "awesome" and
 * "OK". InitDuplicatedPart fills the duplicate reward labels and the summary counts independently
 * of which layout is shown.
 */
using VellaDor.Zombie.Model;
using TMPro;
using UnityEngine;

public class CongratView : MonoBehaviour
{
    public GameObject bluePrintFull;
    public BluePrintPartView partThree;
    public BluePrintPartView partFour;
    public BluePrintPartView partSix;
    public BluePrintPartView partEight;
    public Transform bluePrintPartSlot;
    public tk2dTextMesh lbPartInfo;
    public tk2dTextMesh lbDuplicatedGas;
    public tk2dTextMesh lbDuplicatedDiamond;
    public GameObject DuplicatedObj;
    public GameObject NewPartObj;
    public GameObject OpenAll;
    public tk2dBaseSprite awesomeIcon;
    public tk2dBaseSprite okIcon;
    public tk2dTextMesh awesomeText;

    public tk2dTextMesh lbtotalDuplicateGas;
    public tk2dTextMesh lbtotalDuplicateDiamond;
    public TextMeshPro lbtotalPart;
    public TextMeshPro lbtotalDuplicatePart;

    /// <summary>
    /// true shows the duplicate layout with an OK button; false shows the new-part layout with the
    /// "awesome" label and icon. Both branches hide OpenAll and show the full blueprint.
    /// </summary>
    public void ShowDuplicated(bool show)
    {
        if (show)
        {
            OpenAll.SetActive(false);
            bluePrintFull.SetActive(true);
            NewPartObj.SetActive(false);
            DuplicatedObj.SetActive(true);

            //Change Text
            awesomeText.text = I2.Loc.ScriptLocalization.Get("TID_BTN_OK");

            //Change Icon
            awesomeIcon.gameObject.SetActive(false);
            okIcon.gameObject.SetActive(true);
        }
        else
        {
            OpenAll.SetActive(false);
            bluePrintFull.SetActive(true);
            //Change Text
            awesomeText.text = I2.Loc.ScriptLocalization.Get("TID_TEXT_AWESOME");
            //Change Icon
            awesomeIcon.SetSprite(IconName.Awesome);
            NewPartObj.SetActive(true);
            DuplicatedObj.SetActive(false);
            awesomeIcon.gameObject.SetActive(true);
            okIcon.gameObject.SetActive(false);
        }
        

    }

    public void ShowOpenAll()
    {
        NewPartObj.SetActive(false);
        DuplicatedObj.SetActive(false);
        OpenAll.SetActive(true);

        // Unlike both ShowDuplicated branches, the summary hides the full blueprint art.
        bluePrintFull.SetActive(false);

        //Change Text
        awesomeText.text = I2.Loc.ScriptLocalization.Get("TID_BTN_OK");
        awesomeIcon.gameObject.SetActive(false);
        okIcon.gameObject.SetActive(true);
    }

    public void InitDuplicatedPart(int diamond, string gas, int part = 0)
    {
        // The per-item labels carry a "+" prefix; the total labels below show the bare values.
        lbDuplicatedDiamond.text = "+" + diamond.ToString();
        lbDuplicatedGas.text = "+" + gas;

        lbtotalDuplicateDiamond.text = diamond.ToString();
        lbtotalDuplicateGas.text = gas;
        // part defaults to 0, so the part count reads 0 when the caller omits it.
        lbtotalPart.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_14"), part);
        // Integer division: diamond 7 gives 3 duplicate parts, diamond 1 gives 0.
        lbtotalDuplicatePart.text = string.Format(I2.Loc.ScriptLocalization.Get("TID_BLUEPRINT_13"), diamond / 2);
    }
}
