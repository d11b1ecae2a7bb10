/*
 * Holds the scene references that the room HUD mediator drives: the scrollable room area, read
 * through RoomScrollView, plus the top marker, friend list, instruction, blueprint info and
 * buttons.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Utils;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie.UI
{
	public class RoomHUDView : EventView
	{
		[SerializeField]
		private tk2dUIScrollableArea scrollView;

		public Transform Top;

		public GameObject friendList;

		public Transform MainObject;

		public Transform blueprintInfo;

		public Transform scrollContent;

		public Transform instruction;

		public tk2dUIItem btnBluePrintInfo;

		public tk2dUIItem btnRoofTop;

		public float lastRoomHUDPosition = 3.5f;

		public tk2dUIScrollableArea RoomScrollView
		{
			get
			{
				return scrollView;
			}
		}
	}
}
