/*
 * hideSprite fades spSurvivor out over 0.2 s, moves the object held in the gameObject field to (0,
 * −1, 0), and fades the sprite back in after a 0.1 s delay.
 */
using UnityEngine;
using DG.Tweening;

namespace VellaDor.Zombie.Controller
{
    public class EventAnimation : MonoBehaviour
    {
        public tk2dSprite spSurvivor;
        public GameObject gameObject;
        public float y;
        public void hideSprite()
        {
            spSurvivor.DOFade(0, 0.2f).OnComplete(() =>
            {
                gameObject.transform.localPosition = new Vector3(0, -1, 0);
                spSurvivor.DOFade(1, 0.1f).SetDelay(0.1f);
            });
        }
    }
}
