/*
 * Audio service contract: play a sound described by clip settings.
 */
using PinAway.Audio;

namespace PinAway.Audio
{
	public interface IAudioService : IService
	{
		void PlaySound(AudioClipData clipData);
	}
}
