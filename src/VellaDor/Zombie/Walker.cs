/*
 * Base zombie walker that paces across the room. Init stores the data, parent and health-bar
 * sprite and calls Appear, which places obj just off one side at x ±46 and aims nextPos at the
 * other side. While shown and not stopped, Update moves obj toward nextPos at 5 × Data.Speed units
 * per second and turns it around at each edge, so it paces until Destroy. Mediators pause it
 * through isStopped, and IsAlive compares TotalTap against Data.TapToKill.
 */
using VellaDor.Zombie.Common;
using VellaDor.Zombie.Model;
using VellaDor.Zombie.UI;
using DG.Tweening;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using UnityEngine;

namespace VellaDor.Zombie
{
    public class Walker : EventView, IZombie
    {
        protected Sequence moveSequence;

        public tk2dSprite spWalker;
        public tk2dSprite spHeathBar;
        public tk2dUIItem walkerItem;
        /// <summary>
        /// Set by From and cleared by Destroy; Update moves the walker only while it is true.
        /// </summary>
        bool isShowed;
        /// <summary>
        /// Lets mediators pause movement without hiding the walker.
        /// </summary>
        public bool isStopped;
        /// <summary>
        /// -1 when entering from the left and 1 when entering from the right.
        /// </summary>
        public int sign;
		/// <summary>
		/// Set once the walker first comes within the screen's horizontal bounds with a 20-pixel
		/// margin.
		/// </summary>
		public bool isPlayedAppearFX;

		/// <summary>
		/// Current target; its x is always ±46 once From or the turn-around has set it.
		/// </summary>
		public Vector3 nextPos;

        public GameObject zombieRoot { get; set; }

        [Inject]
        public IPopupController popupController { get; set; }

        public int TotalTap { get; set; }

        protected override void Awake()
        {
            // The signal is created before base.Awake, which can attach mediators whose OnRegister
            // add listeners to it.
            this.zombieDieSignal = new Signal();

            base.Awake();
        }

        public virtual void Appear()
        {

            // Picks either side with equal chance.
            if (UnityEngine.Random.value < 0.5f)
            {
                From(true);
            }
            else
            {
                From(false);
            }
            
            
        }

        protected void From(bool isLeft)
        {

            isShowed = true;

            sign = isLeft ? -1 : 1;

            if (zombieRoot != null)
            {
                obj.transform.SetParent(zombieRoot.transform);
            }
            // From the left, the walker starts at x -46, heads to 46 and is mirrored with an x
            // scale of -0.7. From the right, it starts at 46 and heads to -46.
            obj.transform.localPosition = new Vector3(sign * 46, 0, 0);
            nextPos = new Vector3(-sign * 46, 0, 0);

            if (isLeft)
            {
                spWalker.scale = new Vector3(-0.7f, 0.7f, 0.7f);
            }
            else
            {
                spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);
            }
        }

        /// <summary>
        /// Appear runs after root, obj and Data are set because From reparents and positions obj.
        /// isStopped is cleared last so a reused walker moves again.
        /// </summary>
        public void Init(ZombieData data, GameObject obj, GameObject root)
        {
            zombieRoot = root;
			isPlayedAppearFX = false;
            this.obj = obj;
            this.obj.transform.localRotation = Quaternion.identity;
            this.TotalTap = 0;
            this.Data = data;

            // TapToKill 3 selects ZHeathBarState1, 2 selects State2 and 1 selects State3. Any
            // other value leaves the current sprite.
            if (this.Data.TapToKill == 2)
            {
                this.spHeathBar.SetSprite(IconName.ZHeathBarState2);
            }
            else if (this.Data.TapToKill == 3)
            {
                this.spHeathBar.SetSprite(IconName.ZHeathBarState1);
            }
            else if (this.Data.TapToKill == 1)
            {
                this.spHeathBar.SetSprite(IconName.ZHeathBarState3);
            }

            this.Appear();
            isStopped = false;
        }

        /// <summary>
        /// Stops movement and kills tweens on obj's transform, but leaves the object active.
        /// </summary>
        public void Destroy()
        {
            isStopped = false;
            isShowed = false;
            obj.transform.DOKill();
        }

        public GameObject obj { get; set; }

        public Signal zombieDieSignal { get; set; }


        public bool IsAlive
        {
            get
            {
                // For example, with TapToKill 3 the walker is alive at 2 taps and dead at 3.
                return TotalTap < Data.TapToKill;
            }
        }

        public ZombieData Data { get; set; }
        public virtual void Update()
        {
            if (isShowed && !isStopped)
            {
                try
                {
                    // With no Data the speed factor is 1, so the walker moves 5 units per second
                    // and takes 18.4 seconds to cross from -46 to 46. Errors are logged and the
                    // frame continues.
                    obj.transform.localPosition = Vector3.MoveTowards(obj.transform.localPosition, nextPos, Time.deltaTime * 5f * (Data == null ? 1 : Data.Speed));
                }
                catch (Exception e)
                {
                    Debug.Log("-------------walker zombid null bug--------------");
                    Debug.Log(nextPos);
                    Debug.Log(obj);
                    Debug.Log(e.Message);
                }

				if (!isPlayedAppearFX) 
				{
					// Uses the main camera's screen x in pixels and requires x between 20 and
					// Screen.width - 20.
					var screenPont =  Camera.main.WorldToScreenPoint (obj.transform.position);
					if (screenPont.x > 20) {
						if (screenPont.x < Screen.width - 20) {
							Debugger.Log.Invoke ("Screen Point :" + screenPont.x);
							isPlayedAppearFX = true;
						}

					}

				}

				// MoveTowards lands exactly on the target, so the 0.01 test fires on arrival. The
				// walker then heads for the opposite edge, and its scale flips so a positive x
				// faces left.
				if ((Mathf.Abs(obj.transform.localPosition.x - nextPos.x) <= 0.01f))
                {
                    if (nextPos.x >= 45)
                    {
                        nextPos = new Vector3(-46, 0, 0);
                        spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);
                    }
                    else if (nextPos.x <= -45)
                    {
                        nextPos = new Vector3(46, 0, 0);
                        spWalker.scale = new Vector3(-0.7f, 0.7f, 0.7f);
                    }
                }

            }
        }
    }
}
