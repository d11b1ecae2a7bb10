/*
 * Sets the horizontal scale of the attached tk2d sprite once, at start, from a table of
 * screen-ratio values. Each check matches when GameUtils.ScreenRatio() is within 0.01 of its
 * value, and every match overwrites the scale, so the last matching check wins. The vertical scale
 * is 1.4239 in every case. A ratio that matches no value leaves the sprite's scale untouched.
 */
using UnityEngine;
using VellaDor.Utils;

public class UILevelFixedResolutionIssue : MonoBehaviour
{
    tk2dBaseSprite sprite;


    void Start()
    {

        // The sprite must be on the same GameObject; if it is missing, GetComponent yields null
        // and the first matching ratio throws when its scale is set.
        sprite = this.GetComponent<tk2dBaseSprite>();


        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.75f) <= 0.01f)
        {
            sprite.scale = new Vector3(1.25f, 1.4239f, 1f);
        }

        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.625f) <= 0.01f)
        {
            sprite.scale = new Vector3(1.03f, 1.4239f, 1f);
        }


        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.608f) <= 0.01f)
        {
            sprite.scale = new Vector3(1f, 1.4239f, 1f);
        }



        // These windows overlap the ones above, so the later value wins: a ratio of 0.612 matches
        // both 0.608 and 0.6147 and ends at x 1.01, and 0.62 matches both 0.625 and 0.6147 and
        // also ends at x 1.01.
        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.6147f) <= 0.01f)
        {
            sprite.scale = new Vector3(1.01f, 1.4239f, 1f);
        }


        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.6667f) <= 0.01f)
        {
            sprite.scale = new Vector3(1.105f, 1.4239f, 1f);
        }

        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.6486f) <= 0.01f)
        {
            sprite.scale = new Vector3(1.073f, 1.4239f, 1f);
        }

        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.5844f) <= 0.01f)
        {
            sprite.scale = new Vector3(0.93f, 1.4239f, 1f);
        }


        if (Mathf.Abs(GameUtils.ScreenRatio() - 0.5f) <= 0.01f)
        {
            sprite.scale = new Vector3(0.945f, 1.4239f, 1f);
        }
    }
}
