/*
 * Turns the button's held state into single press and release calls on GameMaster, comparing it
 * each frame with the stored pressed flag.
 */
using UnityEngine;

public class ActionButtonScript : UnityEngine.UI.Button {

    private bool pressed;

    private void LateUpdate() {
        // A held button that becomes non-interactable still reaches the release branch below.
        if (!interactable && !pressed) {
            return;
        }
        if (IsPressed() && interactable) {
            if (!pressed) {
                pointerPressed();
            }
            pressed = true;
        }
        else if (pressed) {
            pointerReleased();
            pressed = false;
        }
    }

    private void pointerReleased() {
        GameMaster.instance.ActionInputReleased();
    }

    private void pointerPressed() {
        GameMaster.instance.ActionInputPressed();
    }
}
