/*
 * Asset type holding the SoundItem entries of one sound bank.
 */
using UnityEngine;

public class SoundBank : ScriptableObject {
	public SoundItem[] soundItems;
}
