/*
 * Drives the main menu. On Start it creates an InputListener on the UI map, waits for the audio
 * service before playing the music, hooks up the buttons, and loops the balls between two
 * waypoints. A confirm input fades the spaceBar text and footer out, then shows the start and quit
 * buttons and fades every button image and text in. The buttons load the gameplay scene, toggle
 * the credits panel, or quit the application. Every tween uses SetUpdate(true), so it runs on
 * unscaled time even when Time.timeScale is 0.
 */
using System.Collections;
using DG.Tweening;
using PinAway.Audio;
using PinAway.Input;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PinAway
{
    public class MenuController : MonoBehaviour
    {
        [SerializeField] GameObject creditsPanel;
        [SerializeField] Button creditsBackButton;
        [Header("Music")]
        [SerializeField] AudioClipData music;
    
        [Header("Balls Movement")]
        [SerializeField] GameObject balls;
        [SerializeField] RectTransform[] waypoints;
        [SerializeField] float moveDuration;
    
        [Header("Fade Effect")]
        [SerializeField] TextMeshProUGUI spaceBar;
        [SerializeField] Image footer;
    
        [Header("Buttons")]
        [SerializeField] Button startButton;
        [SerializeField] Button creditsButton;
        [SerializeField] Button quitButton;
        [SerializeField] Image[] buttonsImage;
        [SerializeField] TextMeshProUGUI[] buttonsText;
    
        InputListener inputListener;
        RectTransform ballsRect;

        int waypointIndex;
    
        void Start()
        {
            // ballsRect is cached before Move runs, because the looping tween reads it on every
            // cycle.
            ballsRect = balls.GetComponent<RectTransform>();

            // The listener is switched to the UI map before SubscribeToEvents attaches OnConfirm,
            // so the confirm input drives the fade.
            inputListener = new InputListener();
            inputListener.SwitchInputMap(InputListener.InputMaps.UI);
            StartCoroutine(PlayThemeSong());
            SubscribeToEvents();
            Move();
        }

        void SubscribeToEvents()
        {
            startButton.onClick.AddListener(StartGame);
            creditsButton.onClick.AddListener(ShowCredits);
            creditsBackButton.onClick.AddListener(HideCredits);
            quitButton.onClick.AddListener(QuitGame);
            inputListener.OnConfirm += () => FadeAway();
        }

        IEnumerator PlayThemeSong()
        {
            // WaitUntil re-checks every frame until an AudioService is registered, so the music
            // does not depend on service setup finishing first. After that, GetService finds it.
            yield return new WaitUntil(() => ApplicationContext.Services.TryGetService(out AudioService _));
            ApplicationContext.Services.GetService<AudioService>().PlaySound(music);
        }

        void Move()
        {
            // Each loop snaps to waypoints[0] and then eases to waypoints[1] and back, taking
            // moveDuration each way, so one cycle lasts 2 × moveDuration. SetLoops(-1) repeats it
            // forever. waypoints needs at least two entries.
            var sequence = DOTween.Sequence();
            sequence.AppendCallback(() => 
                ballsRect.anchoredPosition = waypoints[0].anchoredPosition)
                .Append(ballsRect.DOAnchorPos(waypoints[1].anchoredPosition, moveDuration).SetEase(Ease.InOutQuad))
                .Append(ballsRect.DOAnchorPos(waypoints[0].anchoredPosition, moveDuration).SetEase(Ease.InOutQuad))
                .SetLoops(-1)
                .SetUpdate(true);
        }

        /// <summary>
        /// Both fades run together over fadeDuration. Only after they finish are the prompt and
        /// footer deactivated and the start and quit buttons activated before their fade-in.
        /// </summary>
        void FadeAway(float fadeDuration = 1.2f)
        {
            var sequence = DOTween.Sequence();
            sequence.Append(spaceBar.DOFade(0, fadeDuration))
                .Join(footer.DOFade(0, fadeDuration))
                .OnComplete(() =>
                {
                    spaceBar.gameObject.SetActive(false);
                    footer.gameObject.SetActive(false);
                    startButton.gameObject.SetActive(true);
                    quitButton.gameObject.SetActive(true);
                    FadeIn(1);
                }).
                SetUpdate(true);
        }
    
        /// <summary>
        /// Indices 0 to 2 are read, so buttonsImage and buttonsText each need at least three
        /// entries. All six fades run in parallel over fadeDuration, and onComplete runs when they
        /// end.
        /// </summary>
        void FadeIn(float fadeDuration = 1, TweenCallback onComplete = null)
        {
            var sequence = DOTween.Sequence();
            sequence.Append(buttonsImage[0].DOFade(1, fadeDuration))
                .Join(buttonsImage[1].DOFade(1, fadeDuration))
                .Join(buttonsImage[2].DOFade(1, fadeDuration))
                .Join(buttonsText[0].DOFade(1, fadeDuration))
                .Join(buttonsText[1].DOFade(1, fadeDuration))
                .Join(buttonsText[2].DOFade(1, fadeDuration))
                .OnComplete(onComplete)
                .SetUpdate(true);
        }

        void StartGame()
        {
            MainApplication.LoadGameplayScene();
        }

        void ShowCredits()
        {
            creditsPanel.SetActive(true);
        }

        void HideCredits()
        {
            creditsPanel.SetActive(false);
        }

        void QuitGame()
        {
            Application.Quit();
        }
    }
}
