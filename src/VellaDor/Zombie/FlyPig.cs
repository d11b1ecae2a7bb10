/*
 * Drives a flying zombie that moves by the DOTween tweens on its transform rather than by Walker's
 * straight-line movement. Appear places it off to the right at a random height, restarts those
 * tweens and starts a looping fire sound. The sound is kept in `sound` so the mediator can stop or
 * restart it. Update replaces Walker.Update without calling it and only mirrors the sprite to face
 * the way the tweens move it, comparing the local x from one frame to the next.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using VellaDor.Utils;
using VellaDor.Zombie.Model;
using System.Collections.Generic;
using System;

namespace VellaDor.Zombie
{
    public class FlyPig : Walker
    {
        List<Vector3> wayPoint;
        public Transform rocketEffect;
        public tk2dUIItem flyPigItem;
        public DG.Tweening.DOTweenPath path;
        private float previousXPos;
        private float currentXPos;

        public AudioSource sound;

        public void DoResetPath()
        {
            // Restarts every tween whose target is this transform from its beginning, including
            // its delay.
            transform.DORestart(true);
        }

        public override void Appear()
        {
            if (zombieRoot != null)
            {
                obj.transform.SetParent(zombieRoot.transform);
            }

            // Random.Range with int arguments excludes the maximum, so the start height is a whole
            // number from 5 to 9.
            transform.position = new Vector3(40, UnityEngine.Random.Range(5, 10), 0);
            transform.DORestart(true);
            spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);
            rocketEffect.transform.localRotation = Quaternion.identity;


            // Seeding both values with the same x makes the first Update see no movement, so the
            // initial unmirrored scale stays.
            currentXPos = transform.localPosition.x;
            previousXPos = currentXPos;

            sound = ServiceLocator.Get<ISoundEngine>().PlaySFX(SoundFxName.FireIgnite,true);
        }

        public override void Update()
        {
            currentXPos = transform.localPosition.x;
            // A positive x scale faces left and a negative one faces right, matching Walker's
            // turn-around; a frame with no x change keeps the current facing.
            if (currentXPos < previousXPos)
            {
                if (spWalker.scale.x < 0)
                {
                    spWalker.scale = new Vector3(0.7f, 0.7f, 0.7f);
                }
            }
            else if (currentXPos > previousXPos)
            {
                if (spWalker.scale.x > 0)
                {
                    spWalker.scale = new Vector3(-0.7f, 0.7f, 0.7f);
                }
            }
            previousXPos = currentXPos;
        }
    }
}
