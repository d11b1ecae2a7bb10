using System.Collections.Generic;
using strange.extensions.mediation.impl;
using VellaDor.Utils;
using VellaDor.Zombie.Common;
using VellaDor.Zombie.UI;

namespace VellaDor.Zombie.Battle.UIMediator
{
	/// <summary>
	/// The battle's HUD, open while the fight lasts: a tap on an ability's button sets its skill
	/// off.
	/// </summary>
	public class HUDActiveAbilityMediator : EventMediator, IPopupView
	{
		[Inject]
		public HUDActiveAbilityView view { get; set; }

		[Inject]
		public IPopupController popupController { get; set; }

		[Inject]
		public IBattleController battleController { get; set; }

		List<ISkill> Skills
		{
			get { return ((BattleController)battleController).SkillCollection; }
		}

		public override void OnRegister()
		{
			ServiceLocator.Set(this);
			popupController.PopupDict.Add(GamePopup.BattleStarted, this);
			for (int i = 0; i < view.activeAbilities.Count; i++)
			{
				int index = i;
				view.activeAbilities[i].OnClick += () => OnAbilityClick(index);
			}
		}

		void OnAbilityClick(int index)
		{
			Skills[index].ActiveSkill();
			dispatcher.Dispatch(GameEvent.OnActiveAbilityActive);
		}

		public GamePopup Name
		{
			get { return GamePopup.BattleStarted; }
		}

		/// <summary>
		/// Shows a button for each of the battle's skills, as far as the buttons go.
		/// </summary>
		public void Open()
		{
			for (int i = 0; i < view.activeAbilities.Count; i++)
			{
				view.activeAbilities[i].gameObject.SetActive(i < Skills.Count);
			}
			PopupController.OpenWithoutAnimate(transform);
			if (Skills.Count > 0)
			{
				dispatcher.Dispatch(GameEvent.OnShowActiveAbilities);
			}
		}

		public void Close()
		{
			PopupController.CloseWithoutAnimate(transform);
		}
	}
}
