/*
 * Holds a tk2d text mesh and replaces its text whenever SetMessage is called.
 */
using DG.Tweening;
using UnityEngine;

namespace VellaDor.Zombie {
    public class InstructionText : MonoBehaviour {
        public tk2dTextMesh message;

        public void SetMessage(string text){
            message.text = text;
        }
    }
}
