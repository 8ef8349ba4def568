/*
 * A fader for stereo pan that clamps each target to -1..1.
 */
using UnityEngine;

public class SoundPan : SoundFader {
    public override void Set(float goal, float seconds) {
        base.Set(Mathf.Clamp(goal, -1.0f, 1.0f), seconds);
    }
}
