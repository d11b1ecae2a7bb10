/*
 * Empty StrangeIoC view class with no members or behaviour of its own.
 */
using VellaDor.Zombie.Common;
using strange.extensions.mediation.impl;
using UnityEngine;


namespace VellaDor.Zombie.UI
{
    public class UIMovingOnHelperView : View
    {
    }
}
