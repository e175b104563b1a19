using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{


    /// <summary>
    /// A class for handling music on an AudioSource, by switching to a new random clip each time one has ended.
    /// (as Looping does not work here, when musics are imported not as streams (Decompress On Load for example), which is most of the time intended).
    /// </summary>

    public class MusicsHandler : MonoBehaviour
    {
        public List<AudioClip> musicsFiles;
        private AudioSource audioSource;
        private float musicCheckInterval = 15f;

        private void Start()
        {
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = GetRandomClip();
            audioSource.Play();

            // The check interval means a track that has ended can leave up to 15 seconds of
            // silence before the next one starts.
            StartCoroutine(ChangeMusic(musicCheckInterval));
        }


        private System.Collections.IEnumerator ChangeMusic(float timeRepeat)
        {
            while (true)
            {
                if (!audioSource.isPlaying)
                {
                    audioSource.clip = GetRandomClip();
                    audioSource.Play();
                }

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        private AudioClip GetRandomClip()
        {
            // Random.Range with int bounds excludes the max, so the index stays inside the list;
            // an empty list throws here.
            return musicsFiles[Random.Range(0, musicsFiles.Count)];
        }
    }
}
