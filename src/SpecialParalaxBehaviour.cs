/*
 * Publishes itself through the service locator and hides both background objects at start.
 * NextHouse returns whichever tile of the sibling scroller is partOne at the time of reading,
 * which changes after each tile swap.
 */
using DG.Tweening;
using UnityEngine;
using VellaDor.Utils;

public class SpecialParalaxBehaviour : MonoBehaviour

{
    public GameObject BG1;
    public GameObject BG0;
    private ParalaxScrollImage scroller;
    public Transform NextHouse
    {
        get
        {
            return scroller.partOne;
        }
    }
// Use this for initialization
    void Start()
    {
        scroller = GetComponent<ParalaxScrollImage>();
        ServiceLocator.Set<SpecialParalaxBehaviour>(this);
        BG1.SetActive(false);
        BG0.SetActive(false);
    }


}
