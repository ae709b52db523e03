/*
 * Wraps the AudioSource on this object behind static calls, so any script can play, pause or seek
 * it once Awake has stored the source and its clip's sample rate.
 */
using UnityEngine.UI;
using UnityEngine;

public class MusicControl : MonoBehaviour {
  private static AudioSource ac;
  private static int freq;
  
  private void Awake() { ac = GetComponent<AudioSource>(); if ( ac.clip != null ) freq = ac.clip.frequency; }
  
  public static void play() { if ( ac == null ) return; ac.Play(); }
  public static void pause() { if ( ac == null ) return; ac.Pause(); }
  public static bool isPlaying() { return ac.isPlaying; }
  
  public static void seekToMS( long ms ) {
    // Converts milliseconds to a sample index, so at 44100 Hz 1500 ms gives 66150; freq stays 0
    // when the clip was missing.
    int i = (int)( ms * freq / 1000 );
    Debug.Log( "seek:" + i );
    ac.timeSamples = i;
  }
  
  public static void dump() {
    Debug.Log( "Freq:" + freq );
    Debug.Log( "pos:" + ac.timeSamples );
  }
}
