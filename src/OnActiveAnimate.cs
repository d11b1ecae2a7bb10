/*
 * Plays a scale punch each time the object is enabled, always starting from and returning to the
 * scale captured in Awake.
 */
using DG.Tweening;
using UnityEngine;

public class OnActiveAnimate : MonoBehaviour
{
    private Vector3 onUpScale;

    public Vector3 onDownScale = new Vector3(-0.30f,-0.30f,-0.30f);

    public float tweenDuration = 0.4f;

    public int vibrato = 8;

    public float elasticity = 0.6f;

    public DG.Tweening.Ease ease = DG.Tweening.Ease.InOutBack;

    void Awake()
    {
        onUpScale = transform.localScale;
    }

    void OnEnable()
    {
        // The inspector value is overwritten on every enable, so the punch is always -0.12 per
        // axis.
        onDownScale = Vector3.one * -0.12f;
        transform.localScale = onUpScale;
        transform.DOKill();
         transform.DOPunchScale(onDownScale, tweenDuration, vibrato, elasticity).SetEase(ease)
            .OnComplete(() => { transform.localScale = onUpScale; })
            ;
        
    }
} 
