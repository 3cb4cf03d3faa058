/*
 * Audio player registered by its n in the static ar_instance, so callers reach one as
 * ar_instance[0]. At Awake it sets up a looping background source, plus one child AudioSource per
 * clip in ar_sound, keyed by clip name in dic_speaker and dic_sound. The play, stop and volume
 * methods look sources up by that name. option_sound saves the sound switch in PlayerPrefs, and
 * AudioListener.pause applies it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class sound_manager : MonoBehaviour
{
  public int n;
  /// <summary>
  /// There are ten slots, so n must be 0 to 9.
  /// </summary>
  public static sound_manager[] ar_instance = new sound_manager[10];
  public AudioClip bgm;
  public AudioMixerGroup bgmAudioGroup;
  [HideInInspector]
  public AudioSource bgm_speaker;
  private AudioSource[] ar_speaker;

  public AudioClip[] ar_sound;
  public AudioMixerGroup audioGroup;

  public float bgmVolume = 1f;
  [HideInInspector]
  public Dictionary<string, AudioSource> dic_speaker = new Dictionary<string, AudioSource>();
  [HideInInspector]
  public Dictionary<string, AudioClip> dic_sound = new Dictionary<string, AudioClip>();

  public static bool option_sound
  {
    get
    {
      // Sound is on unless 0 has been saved.
      return PlayerPrefs.GetInt("option_sound", 1) == 1;
    }
    set
    {
      PlayerPrefs.SetInt("option_sound", value ? 1 : 0);
    }
  }

  // Use this for initialization
  void Awake()
  {
    // AudioListener.pause pauses all audio in the scene, not only this player's sources.
    AudioListener.pause = !option_sound;
    ar_instance[n] = GetComponent<sound_manager>();
    gameObject.AddComponent<AudioSource>();
    bgm_speaker = gameObject.GetComponent<AudioSource>();
    if (bgmAudioGroup != null)
      bgm_speaker.outputAudioMixerGroup = bgmAudioGroup;
    bgm_speaker.loop = true;
    bgm_speaker.clip = bgm;
    bgm_speaker.volume = bgmVolume;

    ar_speaker = new AudioSource[ar_sound.Length];
    for (int n = 0; n < ar_sound.Length; n++)
    {
      GameObject gbj = new GameObject("speaker-" + ar_sound[n].name);
      gbj.AddComponent<AudioSource>();

      AudioSource src = gbj.GetComponent<AudioSource>();
      gbj.transform.parent = transform;
      src.playOnAwake = false;
      src.clip = ar_sound[n];
      if (audioGroup != null)
        src.outputAudioMixerGroup = audioGroup;

      // Clip names must be unique, since Dictionary.Add throws on a repeated key; later lookups
      // throw for any name not in ar_sound.
      dic_speaker.Add(ar_sound[n].name, src);
      dic_sound.Add(ar_sound[n].name, ar_sound[n]);
    }
  }

  public void playBgm(string soundName = "")
  {
    // An empty name keeps the current clip, which is first set from bgm.
    if (soundName != string.Empty)
    {
      bgm_speaker.clip = dic_sound[soundName];
    }
    bgm_speaker.Play();
  }

  public void stopBgm()
  {
    bgm_speaker.Stop();
  }

  public void play(string soundName)
  {
    AudioSource src = dic_speaker[soundName];
    src.Play();
  }

  public void playOneShot(string soundName)
  {
    AudioSource src = dic_speaker[soundName];
    // PlayOneShot lets repeated calls overlap instead of restarting the source.
    src.PlayOneShot(dic_sound[soundName]);
  }

  public void playSet(string soundName, float volume = 1f, bool loop = false)
  {
    AudioSource src = dic_speaker[soundName];
    // loop and volume stay set on the source for later play calls.
    src.loop = loop;
    src.volume = volume;
    src.Play();
  }

  public void playVolume(string soundName, float volume)
  {
    AudioSource src = dic_speaker[soundName];
    src.loop = false;
    src.volume = volume;
    src.Play();
  }

  public void playLoop(string soundName, bool loop)
  {
    AudioSource src = dic_speaker[soundName];
    src.loop = loop;
    src.volume = 1f;
    src.Play();
  }

  public void setVolume(string soundName, float volume)
  {
    AudioSource src = dic_speaker[soundName];
    src.volume = volume;
  }

  public void stop(string soundName)
  {
    AudioSource src = dic_speaker[soundName];
    src.Stop();
  }

  public void i_play(string soundName)
  {
    AudioSource src = dic_speaker[soundName];
    src.Play();
  }

  public void soundOnOff()
  {
    option_sound = !option_sound;
    AudioListener.pause = !option_sound;
  }
}
