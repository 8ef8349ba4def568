/*
 * Fades a value linearly from startValue to goalValue over totalSeconds, with Update advancing
 * time and reporting whether the value changed. Set begins a new fade from the current value and
 * forces the next Update to return true, so a change made with zero seconds is still reported
 * once.
 */
using System;

[Serializable]
public class SoundFader {
	public float startValue;
	public float goalValue;
	public float elapsedSeconds;
	public float totalSeconds;
	public bool forceUpdate;

	public bool isActive {
		get {
			return elapsedSeconds < totalSeconds;
		}
	}
	public float value {
		get {
			if (isActive) {
				// For example, a fade from 0 to 1 with 0.5 of 2 seconds elapsed gives 0.25.
				return startValue + (goalValue - startValue) * elapsedSeconds / totalSeconds;
			} else {
				return goalValue;
			}
		}
		set {
			Set(value, 0.0f);
		}
	}

	public virtual void Set(float goal, float seconds) {
		// Reading value first lets a new fade start from the middle of a running one.
		startValue = this.value;
		goalValue = goal;
		elapsedSeconds = 0.0f;
		totalSeconds = seconds;
		forceUpdate = true;
	}

	public bool Update(float seconds) {
		if (!isActive && !forceUpdate) {
			return false;
		}
		float prevValue = value;
		if (isActive) {
			elapsedSeconds += seconds;
			// Clamping makes the fade end exactly on goalValue.
			if (elapsedSeconds > totalSeconds) {
				elapsedSeconds = totalSeconds;
			}
		}
		float nowValue = value;
		if (forceUpdate) {
			forceUpdate = false;
			return true;
		}
		return nowValue != prevValue;
	}
}
