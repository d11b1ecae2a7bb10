using strange.extensions.mediation.impl;
using UnityEngine;
using VellaDor.Big;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
	/// <summary>
	/// Holds the HUD's label, icon, progress bar and button references and writes values into them.
	/// Each label setter puts in the text, using "0" when the string is null or empty, then plays a
	/// short punch-scale bounce.
	/// </summary>
	public class PlayerInfoView : View
	{
		public tk2dTextMesh lbGas;
		
		public tk2dTextMesh lbSurvivor;
		
		public tk2dUIProgressBar levelProgressBar;
		
		public tk2dTextMesh lbLevel;
		
		public tk2dTextMesh lbDiamond;
		
		public Transform smallDiamonIcon;
		
		public Transform smallSurvivorIcon;

		public tk2dUIItem btnPlayerInfo;

		internal void SetDiamond(string value)
		{
			// Only the diamond setter also turns "0.0" into "0".
			if (string.IsNullOrEmpty(value) || value == "0.0")
			{
				lbDiamond.text = "0";
			}
			else
			{
				lbDiamond.text = value;
			}

			// Resetting the scale and killing running tweens first stops rapid updates from
			// stacking bounces and leaving the label enlarged. Each completed step snaps the label
			// back to normal size.
			lbDiamond.transform.localScale = Vector3.one;
			lbDiamond.transform.DOKill();
			lbDiamond.transform.DOPunchScale(Vector3.one * 0.08f, 1f, 6, 0.4f).OnStepComplete(() =>
			{
				lbDiamond.transform.localScale = Vector3.one;
			});
		}

		internal void SetGas(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				lbGas.text = "0";
			}
			else
			{
				lbGas.text = value;
			}
			
			lbGas.transform.localScale = Vector3.one;
			lbGas.transform.DOKill();
			lbGas.transform.DOPunchScale(Vector3.one * 0.08f, 1f, 6, 0.4f).OnStepComplete(() =>
			{
				lbGas.transform.localScale = Vector3.one;
			});
		}
		
		internal void SetSurvivor(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				lbSurvivor.text = "0";
			}
			else
			{
				lbSurvivor.text = value;
			}
			
			lbSurvivor.transform.localScale = Vector3.one;
			lbSurvivor.transform.DOKill();
			lbSurvivor.transform.DOPunchScale(Vector3.one * 0.08f, 1f, 6, 0.4f).OnStepComplete(() =>
			{
				lbSurvivor.transform.localScale = Vector3.one;
			});
		}

		internal void SetLevel(string level)
		{
			lbLevel.text = level;
			lbLevel.transform.localScale = Vector3.one;
			lbLevel.transform.DOKill();
			lbLevel.transform.DOPunchScale(Vector3.one * 0.08f, 1f, 6, 0.4f).OnStepComplete(() =>
			{
				lbLevel.transform.localScale = Vector3.one;
			});
		}
		
        internal void SetProgressBar(float value)
		{
			// The value is passed on unchanged; callers give either the tap ratio or 0.
			levelProgressBar.Value = value;
		}
	}
}
