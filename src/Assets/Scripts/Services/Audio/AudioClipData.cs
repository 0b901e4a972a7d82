/*
 * Designer-editable asset describing how one clip should play: volume, pitch, spatial blend,
 * looping and fade-in flags, and whether its audio object is destroyed afterwards.
 */
using UnityEngine;

namespace PinAway.Audio
{
	[CreateAssetMenu(fileName = "Audio Clip")]
	public class AudioClipData : ScriptableObject
	{
		[SerializeField] private AudioClip clip;
		[SerializeField] [Range(0, 1)] private float volume = 1f;
		[SerializeField] [Range(-3f, 3f)] private float pitch = 1f;
		/// <summary>
		/// 0 plays the clip fully 2D and 1 fully 3D.
		/// </summary>
		[SerializeField] [Range(0, 1)] private float spatialBlend;
		[SerializeField] private bool loop = false;
		[SerializeField] private bool playOnAwake = false;
		[SerializeField] private bool destroyOnFinish = true;
		[SerializeField] private bool fadeIn;

		public AudioClip Clip => clip;
		/// <summary>
		/// Length in seconds of the assigned clip; the audio service uses it as the delay before
		/// destroying a finished source.
		/// </summary>
		public float Length => clip.length;
		public float Volume => volume;
		public float Pitch => pitch;
		public float SpatialBlend => spatialBlend;
		public bool Loop => loop;
		public bool PlayOnAwake => playOnAwake;
		public bool DestroyOnFinish => destroyOnFinish;
		public bool FadeIn => fadeIn;
	}
}
