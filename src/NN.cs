/*
 * Groups project-wide constants under nested static classes (input names, a ground layer bit and
 * the Player tag), plus a helper that registers an object with the scene's NNPause instance.
 */
using UnityEngine;

public static class NN {
    #region Input
    public static class Input {
        public const string PlayerAttack01 = "PlayerAttack01";
        public const string PlayerAttack02 = "PlayerAttack02";
        public const string PlayerAttack03 = "PlayerAttack03";
        public const string PlayerJump = "PlayerJump";
        public const string PlayerGuard = "PlayerGuard";
        public const string PlayerCameraH = "PlayerCameraH";
        public const string PlayerCameraV = "PlayerCameraV";

        /// <summary>
        /// These two entries use Unity's default axis names, unlike the entries above.
        /// </summary>
        public const string PlayerAxisH = "Horizontal";
        public const string PlayerAxisV = "Vertical";
    }
    #endregion

    #region LayerMask
    public static class LayerMask {
        /// <summary>
        /// A bit mask, not a layer index: 1 &lt;&lt; 0 selects layer 0 only.
        /// </summary>
        public const int Ground = 1 << 0;
    }
    #endregion

    #region Tag
    public static class Tag {
        public const string Player = "Player";
    }
    #endregion

    public static void add(GameObject obj) {
        // If no NNPause exists in the scene, getInstance returns null and this call throws.
        NNPause.getInstance().add(obj);
    }
}
