/*
 * Plays each requested sound on a newly created GameObject with its own AudioSource configured
 * from the clip data. It can fade the volume in over half a second and destroy the object once the
 * clip length has passed. The service object itself persists across scene loads.
 */
using DG.Tweening;
using UnityEngine;

namespace PinAway.Audio
{
	public class AudioService : MonoBehaviour, IAudioService
	{
		private IService instance;
		private void Awake()
		{
			if (instance == null)
			{
				instance = this;
			}
			else
			{
				Destroy(gameObject);
			}
            
			DontDestroyOnLoad(gameObject);
		}

		public void PlaySound(AudioClipData clipData)
		{
			var audioSource = new GameObject($"AudioSource [{clipData.name}]").AddComponent<AudioSource>();

			PrepareAudioSource(ref audioSource, clipData);
			
			audioSource.Play();
			
			if(clipData.DestroyOnFinish)
			{
				Destroy(audioSource.gameObject, clipData.Length);
			}
		}
		
		private static void PrepareAudioSource(ref AudioSource audioSource, AudioClipData clipData)
		{
			audioSource.clip = clipData.Clip;

			if (clipData.FadeIn)
			{
				audioSource.volume = 0;
				// DOFade tweens the volume from 0 up to the target over 0.5 seconds, for example
				// from 0 to 0.8.
				audioSource.DOFade(clipData.Volume, 0.5f);
			}
			else
            {
                audioSource.volume = clipData.Volume; 
            }
			
			audioSource.pitch = clipData.Pitch;
			audioSource.spatialBlend = clipData.SpatialBlend;
			audioSource.loop = clipData.Loop;
			audioSource.playOnAwake = clipData.PlayOnAwake;
		}
	}
}
