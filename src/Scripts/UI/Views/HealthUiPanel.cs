/*
 * Moves the health slider toward current health divided by max health whenever the player's health
 * changes.
 */
using DG.Tweening;
using PinAway.UI.Views;
using UnityEngine;
using UnityEngine.UI;

namespace PinAway.UI.Views.HealthView
{
    public class HealthUiPanel : UIPanelBase
    {
        [SerializeField] Slider sliderHP;
        public void PostInitialize()
        {
            gameContext.PlayerController.HealthController.OnHealthChanged += HealthController_OnHealthChanged;
        }

        void HealthController_OnHealthChanged(int currentHealth)
        {
            // The handler ignores the argument and reads CurrentHealth. The float cast avoids
            // integer division: 30 of 120 gives 0.25, not 0.
            var max = gameContext.PlayerController.HealthController.MaxHealth;
            var current = gameContext.PlayerController.HealthController.CurrentHealth;

            // SetUpdate(true) makes the tween ignore timeScale, so the bar still animates while
            // the game is paused at timeScale 0.
            sliderHP.DOValue((float)current / max, 0.1f).SetEase(Ease.Linear).SetUpdate(true);
        }
    }
}
