/*
 * Serializable settings for one playable sound: its clip, numeric id, category and playback
 * parameters, as stored in a SoundBank.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundItem {
	public string name;
	public int id;
	public SoundCategory category;
	public AudioClip clip;
	public int priority = 128;
	public float volume = 1.0f;
	public float pitch = 1.0f;
	public int maxVoices;
	public SoundStartLimitRule startLimitRule;	// 個数制限超過時の振る舞い。
	public bool loop;
	public float panStereo;
	public bool followTarget;
}
