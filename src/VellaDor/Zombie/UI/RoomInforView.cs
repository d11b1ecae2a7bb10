/*
 * Holds the room info popup's two pantry panels, the achievement grid parent and template, the
 * back button, the header and the scroll area.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	public class RoomInforView : View
	{
		public RoomInfoPantryView pantry;
		public RoomInfoPantryView nextPantry;
		public GameObject itemTemplate;
		public GameObject content;
		public tk2dUIItem btnBack;
		public TMPro.TextMeshPro lbAchievementHeader;
		public tk2dUIScrollableArea scrollableArea;
	}
}
