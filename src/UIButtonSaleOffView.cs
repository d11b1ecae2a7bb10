/*
 * Sale-button view that slides horizontally: Appear(true) moves it to local x 7 only while
 * IsEnable is set, and any other call moves it to x -7. SetSaleText writes the label.
 */
using VellaDor.Zombie;
using DG.Tweening;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

public class UIButtonSaleOffView : View, IButton
{
	public tk2dUIItem btnSaleOff;

	public TextMeshPro lbTextSale;

	public ButtonClickSignal clickSignal { get; set; }

	public void Appear(bool isOn)
	{
		if (isOn && IsEnable)
		{
			gameObject.transform.DOLocalMoveX(7f, 0.6f).SetEase(Ease.InBack);
		}
		else
		{
			gameObject.transform.DOLocalMoveX(-7f, 0.6f).SetEase(Ease.OutBack);
		}
	}

	public GameObject buttonObj => gameObject;

	public bool IsEnable { get; set; }

	public void SetSaleText(string saleText)
	{
		lbTextSale.text = saleText;
	}
}
