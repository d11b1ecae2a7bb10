/*
 * Shows the card and blueprint counts for a chest type in two animated stages. Opening fades in a
 * blurred background and icon, then slides the content rows to the centre. Closing slides the rows
 * out, then fades the background. The running flag drops Apear calls while a stage animates, and
 * apear records whether the panel is showing. If openOther is set, the end of a close reopens the
 * panel with the chest type given to the close, so switching chests plays a full close followed by
 * an open.
 */
using VellaDor.Database.Google;
using VellaDor.Zombie.Battle;
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI
{
	public class ChestInfoView : View {
		public GameObject totalCard;
		public GameObject containAtLeast;
		public GameObject totalBluePrint;
		public GameObject guaranteeReceive;
		public GameObject diamondRecive;
		public tk2dTextMesh lbTotalCard,lbRareCard,lbLegendaryCard, lbBluePrint,lbGuaranteeBluePrint;
		public tk2dSprite blurBG;
		public tk2dSprite blurIcon;
		public GameObject btnCommonInfo,btnRareInfo,btnLegendaryInfo;
		public tk2dUIItem btnBG;
		GameObject btnInfo;
		public bool running;
		public bool apear;
		public bool openOther;
		ChestDataRawData data;
		ChestType chestType;
		/// <summary>
		/// Data and chestType are stored before the state check, even for a close. Opening while
		/// already open turns into a close that carries the type along. Opening while closed fills
		/// the labels and picks sprites, info button and position for the type. Any other call
		/// closes the panel.
		/// </summary>
		public void Apear(bool apear,ChestType chestType = ChestType.Common){
			if (running) {
				return;
			}
			data = ConfigReader.ReadChestData (chestType);
			this.chestType = chestType;
			if (apear && this.apear) {
				Apear (false,chestType);
			}else if (apear && !this.apear) {
				InitData ();
				this.apear = true;
				switch (chestType) {
				case ChestType.Common:
					blurBG.SetSprite ("bg_common_blur");
					blurIcon.SetSprite ("chest_common_blur");
					btnInfo = btnCommonInfo;
					// The offsets of -15.9, 0 and 15.9 shift the panel left, to the centre or
					// right for common, rare and legendary chests.
					transform.localPosition = new Vector2 (-15.9f, 0);
					break;
				case ChestType.Rare:
					blurBG.SetSprite ("bg_rare_blur");
					blurIcon.SetSprite ("chest_rare_blur");
					btnInfo = btnRareInfo;
					transform.localPosition = new Vector2 (0, 0);
					break;
				case ChestType.Legendary:
					blurBG.SetSprite ("bg_legendary_blur");
					blurIcon.SetSprite ("chest_legendary_blur");
					btnInfo = btnLegendaryInfo;
					transform.localPosition = new Vector2 (15.9f, 0);
					break;
				}
				ApearBackGround (true,chestType);
			}else{
				this.apear = false;
				ApearContent (false,chestType);
			}
		}

		/// <summary>
		/// Killing the running tweens first stops a reversal from fighting a half-finished fade.
		/// When opening, the end of the background fade hides the info button (scale 0, collider
		/// off) and starts the content, and ApearContent ignores the Common it is passed there.
		/// When closing, the end of the icon fade restores the button and, if openOther is set,
		/// reopens the panel.
		/// </summary>
		void ApearBackGround(bool apear,ChestType chestType = ChestType.Common){
			running = true;
			blurBG.DOKill ();
			blurIcon.DOKill ();
			btnInfo.transform.DOKill ();
			if (apear) {
				blurBG.DOFade (1, 0.33f).OnComplete (() => {
					running = false;
					btnInfo.transform.DOScale(0, 0.2f).SetEase (DG.Tweening.Ease.InBack);
					btnInfo.GetComponent<BoxCollider>().enabled = false;
					ApearContent(apear,ChestType.Common);
				});
				blurIcon.DOFade (1, 0.33f);
			} else {
				blurBG.DOFade (0, 0.33f);
				blurIcon.DOFade (0, 0.33f).OnComplete (() => {
					running = false;
					btnInfo.transform.DOScale(1, 0.2f).SetEase (DG.Tweening.Ease.OutBack);
					btnInfo.GetComponent<BoxCollider>().enabled = true;
					if (openOther) {
						Apear(true,chestType);
					}

				});
			}
		}
		
		/// <summary>
		/// The rows slide between x = ±17 and 0. Only guaranteeReceive's tween clears running and,
		/// on close, chains to the background fade, so it marks the end because every row shares
		/// the 0.33 s duration.
		/// </summary>
		void ApearContent(bool apear,ChestType chestType = ChestType.Common){
			running = true;
			totalCard.transform.DOKill ();
			containAtLeast.transform.DOKill ();
			totalBluePrint.transform.DOKill ();
			guaranteeReceive.transform.DOKill ();
			if (apear) {
				totalCard.transform.DOLocalMoveX (0,0.33f).SetEase (DG.Tweening.Ease.OutBack);
				containAtLeast.transform.DOLocalMoveX (0,0.33f).SetEase (DG.Tweening.Ease.OutBack);
				totalBluePrint.transform.DOLocalMoveX (0,0.33f).SetEase (DG.Tweening.Ease.OutBack);
				guaranteeReceive.transform.DOLocalMoveX (0,0.33f).SetEase (DG.Tweening.Ease.OutBack).OnComplete(() => {
					running = false;
				});;
				diamondRecive.transform.DOLocalMoveX (0,0.33f).SetEase (DG.Tweening.Ease.OutBack);
			} else {
				totalCard.transform.DOLocalMoveX (-17,0.33f).SetEase (DG.Tweening.Ease.InBack);
				containAtLeast.transform.DOLocalMoveX (17,0.33f).SetEase (DG.Tweening.Ease.InBack);
				totalBluePrint.transform.DOLocalMoveX (-17,0.33f).SetEase (DG.Tweening.Ease.InBack);
				guaranteeReceive.transform.DOLocalMoveX (17,0.33f).SetEase (DG.Tweening.Ease.InBack).OnComplete(() => {
					running = false;
					ApearBackGround (false, chestType);
				});;
				diamondRecive.transform.DOLocalMoveX (17,0.33f).SetEase (DG.Tweening.Ease.InBack);
			}
		}

		/// <summary>
		/// Restores the info button's collider and resets the layout, so the next enable starts
		/// closed.
		/// </summary>
		void OnDisable(){
			if (btnInfo != null) {
				btnInfo.GetComponent<BoxCollider> ().enabled = true;
			}
			Init ();
		}

		/// <summary>
		/// These positions match the closed targets of ApearContent, and the zero-length fades
		/// clear the blur sprites so the panel starts hidden.
		/// </summary>
		public void Init(){
			totalCard.transform.localPosition = new Vector2(-17,7.9f);
			containAtLeast.transform.localPosition = new Vector2(17,0);
			totalBluePrint.transform.localPosition = new Vector2(-17,-2.3f);
			diamondRecive.transform.localPosition = new Vector2(17,-7);
			guaranteeReceive.transform.localPosition = new Vector2(17,0);
			blurBG.DOFade (0, 0);
			blurIcon.DOFade (0, 0);
			running = false;
			apear = false;
			openOther = false;
		}

		public void InitData(){
			Debug.Log (data.CHESTTYPE);
			// Total cards are the item count minus blueprints, minus one more for non-common
			// chests. For example, 10 items, 2–4 blueprints and a rare chest give "5-7". The rare
			// and legendary ranges read n to n+1.
			lbTotalCard.text = (data.Totalitem - data.Maxblueprint - (data.CHESTTYPE == ChestType.Common?0:1)).ToString () + "-" + (data.Totalitem - data.Minblueprint - (data.CHESTTYPE == ChestType.Common?0:1)).ToString ();
			lbBluePrint.text = data.Minblueprint.ToString () + "-"+data.Maxblueprint.ToString ();
			lbLegendaryCard.text = data.Legendarycards.ToString () + "-"+(data.Legendarycards+1).ToString ();
			lbRareCard.text = data.Rarecards.ToString () + "-"+(data.Rarecards+1).ToString ();
			diamondRecive.SetActive (false);
			containAtLeast.SetActive (true);
			guaranteeReceive.SetActive (true);
			// These branches use the stored chestType, while the labels above use data.CHESTTYPE.
			// Common hides both the minimum and guarantee rows, Rare hides the legendary line and
			// guarantee but shows diamonds, and Legendary shows the legendary line.
			if (chestType == ChestType.Common) {
				containAtLeast.SetActive (false);
				guaranteeReceive.SetActive (false);
			}else if (chestType == ChestType.Rare){
				lbLegendaryCard.gameObject.transform.parent.gameObject.SetActive (false);
				guaranteeReceive.SetActive (false);
				diamondRecive.SetActive (true);
			}else{
				lbLegendaryCard.gameObject.transform.parent.gameObject.SetActive (true);
			}
		}
	}
}
