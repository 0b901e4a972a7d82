/*
 * Checks a DetectWin flag every frame. When the flag is set, it clears it, freezes time, and plays
 * the win sound while fading the background, ball and text in sequence. After the fades, a
 * coroutine waits three real seconds, restores a time scale of 1 and loads the main menu.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PinAway
{
    public class UIWinPanel : MonoBehaviour
    {
        [SerializeField] Image background;
        [SerializeField] Image ball;
        [SerializeField] Image winText;
        [SerializeField] AudioSource winSound;
        [SerializeField] DetectWin detectWin;

        const float AnimationDuration = 0.5f;
        public void Show()
        {
            winSound.Play();
            var sequence = DOTween.Sequence();
            sequence.Append(background.DOFade(1, AnimationDuration).From(0))
                .Append(ball.DOFade(1, AnimationDuration).From(0))
                .Append(winText.DOFade(1, AnimationDuration).From(0))
                .AppendCallback(() =>
                {
                    StartCoroutine(ReturnToMainMenu());
                }).SetUpdate(true);
        }

        void Update()
        {
            // Clearing the flag first keeps Show from running again on later frames.
            if (detectWin.isWinning == true)
            {
                detectWin.isWinning = false;
                Time.timeScale = 0;
                Show();
            }
        }

        internal static IEnumerator ReturnToMainMenu()
        {
            // A realtime wait is needed because Time.timeScale is 0 at this point, so a scaled
            // wait would never finish.
            yield return new WaitForSecondsRealtime(3);
            Time.timeScale = 1.0f;
            MainApplication.LoadMainMenuScene();
        }
    }
}
