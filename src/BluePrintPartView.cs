/*
 * Drives one blueprint panel: a base sprite for the room and a list of part slots that fade in as
 * parts open and fade out together on reset. Positions are 1-based, so position n is
 * slotCollection[n - 1]. Effects come from ObjectPool and are parented under the slot or base
 * sprite they belong to.
 */
using System.Collections.Generic;
using VellaDor.Utils;
using VellaDor.Zombie;
using DG.Tweening;
using UnityEngine;

public class BluePrintPartView : MonoBehaviour
{
	public tk2dSprite mainPart;

	public List<tk2dSprite> slotCollection;

	public tk2dSprite fullPart;

	public tk2dTextMesh lbExtraMessage;

	public GameObject FullFX;

	private GameObject mEffect;

	public GameObject UnlockedFX;

	public void SetMainPart(int roomID)
	{
		// roomID is padded to two digits, so room 3 gives blueprint_floor03_empty, and part 2 of
		// that room gives blueprint_floor03_part2.
		mainPart.SetSprite("blueprint_floor" + roomID.ToString("00") + "_empty");
	}

	public void OpenPart(int position, int roomID, bool allowChangedSprite = true)
	{
		// With allowChangedSprite false, the slot keeps its current sprite and is only faded in
		// and shown.
		if (allowChangedSprite)
		{
			slotCollection[position - 1].SetSprite("blueprint_floor" + roomID.ToString("00") + "_part" + position);
		}
		slotCollection[position - 1].DOFade(1f, 0.5f);
		slotCollection[position - 1].gameObject.SetActive(true);
	}

	public tk2dBaseSprite GetPartByID(int partID)
	{
		return slotCollection[partID - 1];
	}

	public void HideAllPart()
	{
		for (int i = 0; i < slotCollection.Count; i++)
		{
			tk2dSprite slot = slotCollection[i];
			// slot is a fresh local on each pass, so every callback deactivates its own slot when
			// its half-second fade ends.
			slot.DOFade(0f, 0.5f).OnComplete(delegate
			{
				slot.gameObject.SetActive(false);
			});
		}
		if (UnlockedFX != null)
		{
			ObjectPool.Recycle(UnlockedFX);
		}
		if (fullPart != null)
		{
			fullPart.gameObject.SetActive(false);
		}
	}

	public void HideFullFX()
	{
		if (fullPart != null)
		{
			fullPart.gameObject.SetActive(false);
		}
	}

	public GameObject ShowFullFX()
	{
		// The effect is returned inactive under the base sprite with a reset transform, and the
		// caller decides when to activate it.
		GameObject fullEffect = ObjectPool.Spawn(ResourceConfig.FXBluePrintFull);
		fullEffect.transform.SetParent(mainPart.transform);
		fullEffect.transform.ResetToDefaultValue();
		fullEffect.transform.gameObject.SetActive(false);
		return fullEffect;
	}

	public GameObject OpenPartWithFX(int position, int roomID, bool isDuplicated = false, bool allowChangeSprite = true)
	{
		OpenPart(position, roomID, allowChangeSprite);
		string effectPath = ResourceConfig.FXBluePrintSlotThree;
		// Rooms up to 9 choose by position: position 1 gets the three-slot effect and any other
		// position gets the four-slot one. Later rooms choose by slot count (4, 6 or 8), and any
		// other count keeps the three-slot effect.
		if (roomID <= 9)
		{
			effectPath = ((position != 1) ? ResourceConfig.FXBluePrintSlotFour : ResourceConfig.FXBluePrintSlotThree);
		}
		else
		{
			if (slotCollection.Count == 4)
			{
				effectPath = ResourceConfig.FXBluePrintSlotFour;
			}
			if (slotCollection.Count == 6)
			{
				effectPath = ResourceConfig.FXBluePrintSlotSix;
			}
			if (slotCollection.Count == 8)
			{
				effectPath = ResourceConfig.FXBluePrintSlotEight;
			}
		}
		if (isDuplicated)
		{
			effectPath += "_Duplicated";
		}
		mEffect = ObjectPool.Spawn(effectPath);
		mEffect.transform.SetParent(slotCollection[position - 1].transform);
		mEffect.transform.ResetToDefaultValue();
		return mEffect;
	}
}
