/*
 * Collects every ParalaxScrollImage that registers itself through the service locator. Its own
 * Update drives their per-frame scrolling, and it passes DoStart and DoStop on to each image.
 * Awake creates the list and publishes the manager, so it must run before any image's Start calls
 * Register.
 */
using UnityEngine;
using System.Collections.Generic;
using VellaDor.Utils;

public class ParalaxScrollManager : MonoBehaviour {

    public List<ParalaxScrollImage> paralaxCollection;
    public bool isStarted = true;
    // Use this for initialization
    void Awake () {
        this.isStarted = false;
        ServiceLocator.Set<ParalaxScrollManager>(this);
        paralaxCollection = new List<ParalaxScrollImage>();
	}

    public void Register(ParalaxScrollImage scrollUnit)
    {
        paralaxCollection.Add(scrollUnit);
    }
	
	// Update is called once per frame
	public void Update () {
        if (!isStarted)
            return;
	    
		// Only the first image's speed gates the whole frame, so at least one image must be
		// registered once isStarted is true. The 0.00001 threshold lets a DoStop tween that has
		// settled near zero pause every layer.
		if (paralaxCollection[0].scrollSpeed < 0.00001f)
			return;
		for (int i = 0; i < paralaxCollection.Count; ++i)
        {
            paralaxCollection[i].DoUpdate();
        }
	}

    public void DoStop()
    {
        
        for (int i = 0; i < paralaxCollection.Count; ++i)
        {
            paralaxCollection[i].DoStop();
        }
    }

    public void DoStart()
    {
		isStarted = true;

        for (int i = 0; i < paralaxCollection.Count; ++i)
        {
            paralaxCollection[i].DoStart();
        }
    }
}
