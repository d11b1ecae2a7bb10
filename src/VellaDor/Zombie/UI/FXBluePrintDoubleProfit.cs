/*
 * Exposes a tk2d text label whose text ChangeMessage replaces outright.
 */
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class FXBluePrintDoubleProfit : MonoBehaviour
	{
		public tk2dTextMesh lbMessage;

		public void ChangeMessage(string message)
		{
			lbMessage.text = message;
		}
	}
}
