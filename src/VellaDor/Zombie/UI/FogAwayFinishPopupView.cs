/*
 * Holds the countdown label and the button of the fog-away finish popup.
 */
using VellaDor.Utils;
using VellaDor.Zombie.Service;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class FogAwayFinishPopupView : View
	{	
		// ------ Component -------
		public tk2dTextMesh lbCountDown;
		public tk2dUIItem btnAwesome;
	}
}
