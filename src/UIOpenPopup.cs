/*
 * Opens the configured popup when the tk2d button on this object is clicked, reaching the popup,
 * tutorial and button controllers through the ServiceLocator. Start must run first to hook the
 * click. The current popup may be closed even while the tutorial isn't done.
 */
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie;
using  VellaDor.Zombie.UI;

public class UIOpenPopup : MonoBehaviour {

	public GamePopup gamePopup;
	public bool closeCurrentPopup = true;
	private tk2dUIItem btn;

	public void Start(){
		btn = GetComponent<tk2dUIItem>();
		btn.OnClick += Btn_OnClick;
	}

	private void Btn_OnClick(){
		// Without the close option, clicks do nothing while a popup is open.
		if (!closeCurrentPopup && ServiceLocator.Get<PopupController>().currentPopup != null)
			return;

		if (closeCurrentPopup) {
			ServiceLocator.Get<PopupController>().CloseCurrentPopup();
		}

		// The popup opens, and OpenAllButton(false) runs, only once the tutorial is done.
		if (ServiceLocator.Get<TutorialController>().IsDone) {
			ServiceLocator.Get<PopupController>().Open(gamePopup);
			ServiceLocator.Get<ButtonController>().OpenAllButton(false);
		}
	}
}
