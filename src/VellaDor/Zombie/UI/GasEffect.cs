/*
 * A pooled floating gas label. StartAnimate clears old tweens and sets text, glow and icon to
 * transparent. It fades them up over 0.3 s and back down after a 0.1 s delay, while the object
 * rises 14 units for 0.5 s and is then returned to ObjectPool.
 */
using UnityEngine;
using DG.Tweening;

namespace VellaDor.Zombie.UI
{
    public class GasEffect : MonoBehaviour
    {

        public tk2dTextMesh textGas;
        public tk2dSprite glow;
        public tk2dSprite icon;

        public void SetText(string text)
        {
            textGas.text = text;
        }

        public void SetIcon(string iconName)
        {
            icon.SetSprite(iconName);
        }

        public void StartAnimate()
        {
            // Killing tweens first lets a recycled instance restart cleanly while an earlier
            // animation is unfinished.
            textGas.DOKill();
            glow.DOKill();
            icon.DOKill();
            transform.DOKill();

            // Only alpha is zeroed; each element keeps its own RGB.
            textGas.color = new Color(textGas.color.r, textGas.color.g, textGas.color.b, 0);
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0);
            glow.color = new Color(glow.color.r, glow.color.g, glow.color.b, 0);

            textGas.DOFade(1, 0.3f).OnComplete(
                () => { textGas.DOFade(0.1f, 0.3f).SetDelay(0.1f); }
            );

            glow.DOFade(0.6f, 0.3f).OnComplete(
               () => { glow.DOFade(0.1f, 0.3f).SetDelay(0.1f); }
            );

            icon.DOFade(1, 0.3f).OnComplete(
              () => { icon.DOFade(0.1f, 0.3f).SetDelay(0.1f); }
            );

            // The rise targets 14 units above the current position, so the start position must be
            // set before the call.
            transform.DOLocalMove(transform.localPosition + Vector3.up * 14, 0.5f).OnComplete(
                () => { ObjectPool.Recycle(gameObject); }
            );
        }
    }
}
