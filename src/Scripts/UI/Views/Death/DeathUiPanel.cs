/*
 * Plays the death sound and fades the background, blood, ball and text in one after another, each
 * from transparent over 0.5 s, so the full reveal takes 2 s. SetUpdate(true) keeps it running when
 * Time.timeScale is 0.
 */
using DG.Tweening;
using PinAway;
using PinAway.UI.Views;
using UnityEngine;
using UnityEngine.UI;

namespace PinAway.UI.Views.Death
{
    public class DeathUiPanel : UIPanelBase
    {
        [SerializeField] Image background;
        [SerializeField] Image blood;
        [SerializeField] Image ball;
        [SerializeField] Image deathText;
        [SerializeField] AudioSource deathSound;

        const float AnimationDuration = 0.5f;

        public void Show()
        {
            deathSound.Play();
            var sequence = DOTween.Sequence();
            sequence .Append(background.DOFade(1, AnimationDuration).From(0))
                     .Append(blood.DOFade(1, AnimationDuration).From(0))
                     .Append(ball.DOFade(1, AnimationDuration).From(0))
                     .Append(deathText.DOFade(1, AnimationDuration).From(0))
                     .SetUpdate(true);
        }
    }
}
