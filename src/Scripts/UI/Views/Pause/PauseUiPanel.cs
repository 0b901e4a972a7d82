/*
 * A panel whose resume button raises OnClosed for a listener to act on and whose quit button loads
 * the main menu scene. The button listeners are attached in Initialize, so it must run before the
 * buttons are used.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PinAway.UI.Views.Pause
{
    public class PauseUiPanel : UIPanelBase
    {
        [SerializeField] Button resumeButton;
        [SerializeField] Button quitButton;

        public event Action OnClosed;
    
        public override void Initialize(IGameContext gameContext)
        {
            base.Initialize(gameContext);
            resumeButton.onClick.AddListener(Resume);
            quitButton.onClick.AddListener(Quit);
        }
    
        void Resume()
        {
            OnClosed?.Invoke();
        }
    
        void Quit()
        {
            MainApplication.LoadMainMenuScene();
        }
    }
}
