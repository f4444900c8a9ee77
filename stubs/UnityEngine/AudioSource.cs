/*
 * Stands in for the Unity engine's AudioSource: the speaker is a printed line naming the clip.
 */
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("speaker: play " + clip_name() + (loop ? " (loop)" : ""));
        }

        public void Pause()
        {
            // Only a change is heard, though the game pauses every frame.
            if (!isPlaying)
                return;
            isPlaying = false;
            Console.WriteLine("speaker: pause " + clip_name());
        }

        string clip_name()
        {
            return clip ? clip.name : "(no clip)";
        }
    }
}
