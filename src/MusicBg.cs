/*
 * Keeps a single music player alive across scene loads and cycles it through a clip list, starting
 * from a random index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

public class MusicBg : MonoBehaviour {

    public AudioClip[] musicbg;
    private AudioSource audio;
    private int currentTrack;

    private static MusicBg instance = null;
    public static MusicBg Instance { get { return instance; } }
    private void Awake() {
        // A later copy, such as one in a reloaded scene, destroys itself so only the first keeps
        // playing.
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        }
        else {
            instance = this;
        }
        audio = GetComponent<AudioSource>();
        DontDestroyOnLoad(this.gameObject);
    }
    void Start() {
        // The loop advances before playing, so a start index of 2 with four clips plays index 3
        // first.
        currentTrack = Random.Range(0, musicbg.Length);
        StartCoroutine("Playlist");
    }

    IEnumerator Playlist() {
        while (true) {
            // Polls once a second, and when a clip ends it plays the next one, wrapping from the
            // last index to 0.
            yield return new WaitForSeconds(1.0f);
            if (!audio.isPlaying) {
                if (currentTrack != musicbg.Length - 1) {
                    currentTrack++;
                    audio.clip = musicbg[currentTrack];
                    audio.Play();
                }
                else {
                    currentTrack = 0;
                    audio.clip = musicbg[currentTrack];
                    audio.Play();
                }
            }
        }
    }
}
