/*
 * Publishes these AudioSources through a static instance set in Awake, so a later instance
 * replaces an earlier one.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	public AudioSource Bgm;
	public AudioSource BgmClear;
	public AudioSource Coin;
	public AudioSource Eat;
	public AudioSource LvUP;

	void Awake()
	{
		instance = this;
	}
}
