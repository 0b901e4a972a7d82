/*
 * Pause screen toggled by Cancel. Opening shows the cursor, freezes time and switches to the UI
 * map a frame later. Closing restores the Gameplay map, hides the cursor and resets timeScale to
 * 1. The panel's OnClosed also routes into Close.
 */
using System.Collections;
using UnityEngine;

namespace PinAway.UI.Views.Pause
{
    public class PauseUiView : UIViewBase
    {
        [SerializeField] PauseUiPanel pauseUiPanel;
        public override void Initialize(IGameContext gameContext)
        {
            this.gameContext = gameContext;
            pauseUiPanel.Initialize(gameContext);
            Close();
        }

        public override void PostInitialize()
        {
            gameContext.InputListener.OnCancel += () =>
            {
                // Pause only opens while time runs, so the death screen, which leaves timeScale at
                // 0, blocks it.
                if (IsOpen && gameContext.InputListener.CurrentGameplayActions.name == Input.InputListener.UIActionsName)
                    Close();
                else if (Time.timeScale > 0f)
                    Open();
            };
        
            pauseUiPanel.OnClosed += Close;
        }

        public override void Close()
        {
            base.Close();
            gameContext.InputListener.SwitchInputMap(Input.InputListener.InputMaps.Gameplay);
            GameplayManager.ToggleCursor(false);
            Time.timeScale = 1f;
        }

        public override void Open()
        {
            base.Open();
            GameplayManager.ToggleCursor(true);
            Time.timeScale = 0f;
            StartCoroutine(SwitchInputMap());
        }
    
        /// <summary>
        /// Until this switch happens the Gameplay map is still active. A Cancel in that window
        /// finds IsOpen true but the UI map inactive, and timeScale is 0, so it is ignored.
        /// </summary>
        IEnumerator SwitchInputMap()
        {
            yield return new WaitForEndOfFrame();
            yield return null;
            gameContext.InputListener.SwitchInputMap(Input.InputListener.InputMaps.UI);
        }

        public override void UpdateView()
        {
        }
    }
}
