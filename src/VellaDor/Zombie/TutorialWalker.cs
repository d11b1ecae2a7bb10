/*
 * A Walker that always enters from the right and stops moving once this component's local position
 * is within 0.1 of its parent's origin.
 */
using UnityEngine;
using DG.Tweening;
using VellaDor.Zombie.Model;
using strange.extensions.mediation.impl;

namespace VellaDor.Zombie
{
    public class TutorialWalker : Walker
    {
        public override void Appear()
        {
            From(false);
        }

        public override void Update()
        {
            if (transform.localPosition.magnitude < 0.1f)
            {
                return;
            }

            base.Update();
        }
    }
}
