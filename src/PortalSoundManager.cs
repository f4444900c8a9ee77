/*
 * Loads one click clip into an AudioSource only when Config_var_sound_is_on reads 0; otherwise
 * _ui_same stays null and play_sound does nothing. play_sound ignores its flag.
 */
using System;
using UnityEngine;

public class PortalSoundManager : MonoBehaviour
{
    private AudioSource _ui_same;
    // Use this for initialization
    void Start()
    {
        if (UCC.Center().Config_var_sound_is_on != 0)
        {
            return;
        }

		String resPath = "Sounds/ui_tool_click";
		AudioClip clip =(AudioClip)Resources.Load(resPath,typeof(AudioClip));  
        _ui_same = this.gameObject.AddComponent<AudioSource>();
        _ui_same.loop = false;
        _ui_same.volume = 1f;
        _ui_same.clip = clip;
    }

    public void play_sound(int flag)
    {
        if (_ui_same)
        {
            _ui_same.Play();
        }
    }
}
