/*
 * Keeps this object's AudioSource playing during slow motion and fades it out afterwards.
 * StartSlowMo jumps straight to full volume and starts playback, while EndSlowMo only sets the
 * target to zero. Update moves the volume toward the target by volumeChange per second and stops
 * playback once the volume has reached zero.
 */
using UnityEngine;

public class SlowMotionAudioControllerScript : MonoBehaviour
{

	private float volume;
	private float targetvolume = 1f;
	private float volumeChange = 1f;
	private bool play = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (play)
		{
			if (!audio.isPlaying)
			{
				audio.Play();
			}
		}else
		{
			if (audio.isPlaying)
			{
				audio.Stop();
			}
		}
		// The volume applied here is last frame's value, so each step below is heard one frame
		// later.
		audio.volume = volume;
		// At a rate of 1, a fade from 1 to 0 takes about a second, and each step is clamped to
		// land exactly on the target, which these equality checks need.
		if (volume != targetvolume)
		{
			if (targetvolume > volume)
			{
				volume += volumeChange * Time.deltaTime;
				if (targetvolume < volume)
				{
					volume = targetvolume;
				}
			}else if (targetvolume < volume)
			{
				volume -= volumeChange * Time.deltaTime;
				if (targetvolume > volume)
				{
					volume = targetvolume;
				}
			}
		}else if (targetvolume == 0)
		{
			// Playback stops on the following frame, through the branch at the top.
			play = false;
		}
	}

	public void StartSlowMo()
	{
		targetvolume = 1f;
		volume = 1f;
		play = true;
	}
	
	public void EndSlowMo()
	{
		targetvolume = 0f;
	}
}
