/*
 * Plays optional hover and click sounds for a UI element through the audio service, which it looks
 * up once the service locator can supply it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PinAway.Audio
{
	public class UiAudioDispatcher : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler
	{
		[SerializeField] private AudioClipData hoverClip;
		[SerializeField] private AudioClipData clickClip;
		
		private IAudioService audioService;
		
		private IEnumerator Start()
		{
			// Start runs as a coroutine and waits frame by frame until an AudioService has been
			// registered.
			yield return new WaitUntil(() => ApplicationContext.Services.TryGetService(out AudioService _));
			audioService = ApplicationContext.Services.GetService<AudioService>();
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (hoverClip)
			{
				audioService.PlaySound(hoverClip);
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (clickClip)
			{
				audioService.PlaySound(clickClip);
			}
		}
	}
}
