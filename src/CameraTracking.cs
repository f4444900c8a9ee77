/*
 * Manages the run's audio. Start adds AudioSources to this GameObject: a looping random music
 * track when the saved music flag is 0, and three one-shot effects when the effects flag is 0, so
 * 0 means on. When effects are off the sources stay null and play_sound does nothing. Update
 * pauses the music once CommonVars.isDead is set; nothing here resumes it.
 */
using UnityEngine;

public class CameraTracking : MonoBehaviour
{
    AudioSource _bgm_sound_src;

    AudioSource _dead_sound_src;
    AudioSource _door_src;
    AudioSource _money_eat_src;

    void Start()
    {
        _bgm_sound_src = null;
        if (UCC.Center().Config_var_bgm_is_on == 0)
        {
            // The integer Range excludes its maximum, so tracks 01 to 04 can be picked.
            int track_number = Random.Range(1, 5);
            string filename = "Sounds/GameMusic_0" + track_number;
            AudioClip clip = (AudioClip)Resources.Load(filename, typeof(AudioClip));

            _bgm_sound_src = this.gameObject.AddComponent<AudioSource>();
            _bgm_sound_src.loop = true;
            _bgm_sound_src.volume = 1;
            _bgm_sound_src.clip = clip;

            _bgm_sound_src.Play();
        }

        // The effect sources are nulled first, so play_sound's checks skip them when effects are
        // off.
        _dead_sound_src = null;
        _door_src = null;
        _money_eat_src = null;

        if (UCC.Center().Config_var_sound_is_on == 0)
        {
            string filename_explo = "Sounds/explosion";
            AudioClip clip1 = (AudioClip)Resources.Load(filename_explo, typeof(AudioClip));
            _dead_sound_src = this.gameObject.AddComponent<AudioSource>();
            _dead_sound_src.loop = false;
            _dead_sound_src.volume = 1;
            _dead_sound_src.clip = clip1;

            string filename_door = "Sounds/se_door";
            AudioClip clip2 = (AudioClip)Resources.Load(filename_door, typeof(AudioClip));
            _door_src = this.gameObject.AddComponent<AudioSource>();
            _door_src.loop = false;
            _door_src.volume = 1;
            _door_src.clip = clip2;

            string filename_money = "Sounds/se_mondy_eat";
            AudioClip clip3 = (AudioClip)Resources.Load(filename_money, typeof(AudioClip));
            _money_eat_src = this.gameObject.AddComponent<AudioSource>();
            _money_eat_src.loop = false;
            _money_eat_src.volume = 1;
            _money_eat_src.clip = clip3;
        }
    }

    // 音效编号 0 - 死亡  1 - 门  2 - 金钱
    public void play_sound(int flag)
    {
        // Codes other than 0, 1 and 2 are ignored.
        if (flag == 0)
        {
            if (_dead_sound_src)
                _dead_sound_src.Play();
        }
        else if (flag == 1)
        {
            if (_door_src)
                _door_src.Play();
        }
        else if (flag == 2)
        {
            if (_money_eat_src)
                _money_eat_src.Play();
        }
    }

    void Update()
    {
        // Pausing every frame after death keeps the music stopped for the rest of the scene.
        if (CommonVars.isDead && _bgm_sound_src)
            _bgm_sound_src.Pause();
    }
}
