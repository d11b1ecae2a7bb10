using System;
using UnityEngine;
using DG.Tweening;

namespace VellaDor.Zombie.UI {
    /// <summary>
    /// Drags the blueprint strip sideways. It sits on the strip's holder (the parent of
    /// BluePrintContent) and moves that object along X while the finger is down on dragArea. On
    /// release the strip glides on at the finger's speed, capped by maxScrollSpeed, and slows to a
    /// stop; then OnScrollEnd fires so the owner can snap it to a slot. Disabling the component
    /// stops a drag from starting.
    /// </summary>
    public class ScrollToolBoxView : MonoBehaviour {
        /// <summary>
        /// Speed lost per second while gliding, in world units per second.
        /// </summary>
        private const float DECELERATION = 200f;

        /// <summary>
        /// The touch area that starts a drag.
        /// </summary>
        public tk2dUIItem dragArea;

        /// <summary>
        /// Highest glide speed after release, in world units per second; 0 stops the strip where
        /// the finger leaves it.
        /// </summary>
        public float maxScrollSpeed;

        /// <summary>
        /// Fires once the strip has come to rest after a drag.
        /// </summary>
        public event Action OnScrollEnd;

        private bool isDragging;
        private bool isGliding;
        private float lastTouchX;
        private float speed;

        private void Awake() {
            dragArea.OnDown += OnDragStart;
            dragArea.OnRelease += OnDragEnd;
        }

        private void OnDragStart() {
            if (!enabled) {
                return;
            }
            // A running snap or glide gives way to the finger.
            transform.DOKill();
            isGliding = false;
            isDragging = true;
            speed = 0;
            lastTouchX = TouchWorldX();
        }

        private void OnDragEnd() {
            if (!isDragging) {
                return;
            }
            isDragging = false;
            speed = Mathf.Clamp(speed, -maxScrollSpeed, maxScrollSpeed);
            if (speed == 0) {
                EndScroll();
            } else {
                isGliding = true;
            }
        }

        private void Update() {
            if (isDragging) {
                float touchX = TouchWorldX();
                float deltaX = touchX - lastTouchX;
                lastTouchX = touchX;
                MoveX(deltaX);
                speed = deltaX / Time.deltaTime;
            } else if (isGliding) {
                MoveX(speed * Time.deltaTime);
                float slowDown = DECELERATION * Time.deltaTime;
                speed = Mathf.Abs(speed) <= slowDown ? 0 : speed - Mathf.Sign(speed) * slowDown;
                if (speed == 0) {
                    isGliding = false;
                    EndScroll();
                }
            }
        }

        private void MoveX(float deltaX) {
            Vector3 position = transform.localPosition;
            position.x += deltaX;
            transform.localPosition = position;
        }

        private float TouchWorldX() {
            return Camera.main.ScreenToWorldPoint(dragArea.Touch.position).x;
        }

        private void EndScroll() {
            if (OnScrollEnd != null) {
                OnScrollEnd();
            }
        }
    }
}
