/*
 * Declares an empty StrangeIoC View subclass with no members of its own.
 */
using VellaDor.Utils;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace VellaDor.Zombie.UI {
    public class ItemHUDView : View {
    }
}
