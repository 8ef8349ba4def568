/*
 * A fader for volume that clamps each target to 0..1 before passing it on.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundVolume : SoundFader {
    public override void Set(float goal, float seconds) {
        base.Set(Mathf.Clamp(goal, 0f, 1f), seconds);
    }
}
