/*
 * Plays one clip chosen by a super count. Count n plays Sounds[n-1], and counts above the array
 * length are clamped to the last clip; for example, with 3 clips, super 5 plays Sounds[2].
 */
using UnityEngine;

public class SuperSound : MonoBehaviour
{
    public AudioClip[]  Sounds;

    AudioSource         m_audio;

	void Awake ()
    {
        m_audio = GetComponent<AudioSource>();
	}
	
	public void PlaySound(int super)
    {
        m_audio.Stop();
        if(super >= Sounds.Length)
            super = Sounds.Length;
        m_audio.clip = Sounds[super - 1];
        m_audio.Play();
    }
}
