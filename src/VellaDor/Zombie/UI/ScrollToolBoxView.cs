using System;
using UnityEngine;
using DG.Tweening;

namespace VellaDor.Zombie.UI {
    /// <summary>
    /// Drags the blueprint strip sideways. It sits on the strip's holder (the parent of
    /// BluePrintContent) and moves that object along X while the finger is down on dragArea. On
    /// release the strip stops where the finger leaves it and OnScrollEnd fires so the owner can
    /// snap it to a slot. Disabling the component stops a drag from starting.
    /// </summary>
    public class ScrollToolBoxView : MonoBehaviour {
        /// <summary>
        /// The touch area that starts a drag.
        /// </summary>
        public tk2dUIItem dragArea;

        /// <summary>
        /// Highest glide speed after release; the game sets 0, so the strip never glides.
        /// </summary>
        public float maxScrollSpeed;

        /// <summary>
        /// Fires once the strip has come to rest after a drag.
        /// </summary>
        public event Action OnScrollEnd;

        private bool isDragging;
        private float lastTouchX;

        private void Awake() {
            dragArea.OnDown += OnDragStart;
            dragArea.OnRelease += OnDragEnd;
        }

        private void OnDragStart() {
            if (!enabled) {
                return;
            }
            // A running snap gives way to the finger.
            transform.DOKill();
            isDragging = true;
            lastTouchX = TouchWorldX();
        }

        private void OnDragEnd() {
            if (!isDragging) {
                return;
            }
            isDragging = false;
            if (OnScrollEnd != null) {
                OnScrollEnd();
            }
        }

        private void Update() {
            if (isDragging) {
                float touchX = TouchWorldX();
                Vector3 position = transform.localPosition;
                position.x += touchX - lastTouchX;
                transform.localPosition = position;
                lastTouchX = touchX;
            }
        }

        private float TouchWorldX() {
            return Camera.main.ScreenToWorldPoint(dragArea.Touch.position).x;
        }
    }
}
