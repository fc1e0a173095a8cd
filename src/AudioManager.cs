/*
 * Keeps a single persistent instance holding the three sound sources that other scripts play
 * through the static field.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private void Awake()
	{
		if (AudioManager._AudInstance)
		{
			Object.DestroyImmediate(base.gameObject);
			return;
		}
		Object.DontDestroyOnLoad(base.gameObject);
		AudioManager._AudInstance = this;
	}

	public static AudioManager _AudInstance;

	public AudioSource GateCol;

	public AudioSource ColOut;

	public AudioSource Comp;
}
