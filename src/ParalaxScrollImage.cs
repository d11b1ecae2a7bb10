using DG.Tweening;
using UnityEngine;

/// <summary>
/// Scrolls three tiles in a row and moves the one that passes tillingStep to the front, so the
/// strip seems endless.
/// </summary>
public class ParalaxScrollImage : MonoBehaviour
{
    public enum ScrollDirection
    {
        Forward,

        Backward

    };

    public ScrollDirection direction;

    public float tillingStep;

    public float swapOffset;

    public float scrollSpeed;

    private float originalSpeed;

    public Transform partOne;

    public Transform partTwo;

    public Transform partThree;

    private Vector3 directionVector;

    public bool isStop;
    // Use this for initialization
    void Start()
    {
        // ParalaxScrollManager registers itself in Awake, which runs before Start, so it can be
        // looked up here.
        VellaDor.Utils.ServiceLocator.Get<ParalaxScrollManager>().Register(this);
        // The Inspector speed is kept as the target for DoStart and Resume after speed has been
        // tweened to 0.
        this.originalSpeed = scrollSpeed;
        directionVector = direction == ScrollDirection.Backward ? Vector3.left : Vector3.right;
    }

    // Update is called once per frame
    public void DoUpdate()
    {
        DoScrolling();
    }

   
    private void DoScrolling()
    {
        // The tiles move away from directionVector: toward +x for Backward, toward -x for
        // Forward; the recycled tile is placed on the directionVector side.
        partOne.transform.localPosition -= directionVector * Time.deltaTime * scrollSpeed;
        partTwo.transform.localPosition -= directionVector * Time.deltaTime * scrollSpeed;
        partThree.transform.localPosition -= directionVector * Time.deltaTime * scrollSpeed;

        // Only partThree is checked, so tiles must be ordered with partThree leading in the
        // direction of motion. The rotation below keeps that order after each swap.
        if (-partThree.localPosition.x * directionVector.x > tillingStep)
        {
            partThree.localPosition = partOne.localPosition + directionVector * swapOffset;
            Transform tempT = partOne;
            partOne = partThree;
            partThree = partTwo;
            partTwo = tempT;
        }

    }

    /// <summary>
    /// Eases speed back to originalSpeed over one second from its current value, without resetting
    /// to 0 first.
    /// </summary>
    public void Resume()
    {
        DG.Tweening.DOTween.To(() =>
        {
            return scrollSpeed;
        }, x =>
        {
            scrollSpeed = x;
        }, originalSpeed, 1f);

    }


    public void DoStart()
    {
        partOne.gameObject.SetActive(true);
        partTwo.gameObject.SetActive(true);
        partThree.gameObject.SetActive(true);

        // Speed starts at 0 so the tween always ramps up over one second.
        scrollSpeed = 0f;
        DG.Tweening.DOTween.To(() =>
        {
            return scrollSpeed;
        }, x =>
        {
            scrollSpeed = x;
        }, originalSpeed, 1f);
    }

    public void DoStop()
    {
        
        // OutBack overshoots, so speed briefly goes below 0 and the tiles move back a little
        // before stopping.
        DG.Tweening.DOTween.To(() =>
        {
            return scrollSpeed;
        }, x =>
        {
            scrollSpeed = x;
        }, 0f, 1f).SetEase(Ease.OutBack);
    }
}
