using UnityEngine;

namespace BraneZo
{
    /// <summary>
    /// Plays short sounds on the AudioSource of CommonSingleton.
    /// </summary>
    public class SSoundManager
    {
        public static void PlayOnce(AudioClip clip)
        {
            AudioSource source = CommonSingleton.Instance.GetComponent<AudioSource>();
            if (source == null)
            {
                source = CommonSingleton.Instance.gameObject.AddComponent<AudioSource>();
            }
            source.PlayOneShot(clip);
        }
    }
}
