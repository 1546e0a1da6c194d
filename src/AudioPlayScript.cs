/*
 * Plays background music, loaded by name from Resources, on one AudioSource and one-shot effects
 * from a clip array on another. Start chooses a random menu track, and other scripts call
 * PlayMusic, PlayAudioEffects and StopAudioM.
 */
using UnityEngine;

public class AudioPlayScript : MonoBehaviour 
{
    public AudioClip[] AudioEffects;
    public AudioClip AudioMusic;
    public AudioSource sounds;
    public AudioSource music;
    public int[] nummm;

    public void MusicMenu()
    {
        // With int arguments Random.Range excludes the upper bound, so it returns 0 or 1 and the
        // clip name is "1" or "4" with equal odds.
        AudioMusic = Resources.Load<AudioClip>((Random.Range(0,2)==0?1:4).ToString());
        music.clip = AudioMusic;
        music.Play();
    }

	void Start () 
    {
        MusicMenu();
	}

    public void PlayMusic(int numbermusic)
    {
        // A number other than 0, 1 or 2 matches no case, so AudioMusic keeps its previous clip and
        // that clip restarts.
        switch (numbermusic)
        {
            case 0:
                AudioMusic = Resources.Load<AudioClip>("2");
                break;
            case 1:
                AudioMusic = Resources.Load<AudioClip>("3");
                break;
            case 2:
                AudioMusic = Resources.Load<AudioClip>("5");
                break;
        }

        music.clip = AudioMusic;
        music.Play();  
    }

    public void PlayAudioEffects(int index)
    {
        // index must lie within AudioEffects; PlayOneShot lets overlapping effects sound together.
        sounds.clip = AudioEffects[index];
        sounds.PlayOneShot(sounds.clip);
    }

    public void StopAudioM()
    {  
        music.Stop();
    }

}
