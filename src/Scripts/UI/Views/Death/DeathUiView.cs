/*
 * Death screen that starts hidden and opens when the player's health controller raises OnDeath.
 * Opening switches input to the UI map, freezes time and shows the panel. A Confirm press while it
 * is open loads the main menu.
 */
using PinAway;
using UnityEngine;

namespace PinAway.UI.Views.Death
{
    public class DeathUiView : UIViewBase
    {
        [SerializeField] DeathUiPanel deathUiPanel;
        public override void Initialize(IGameContext gameContext)
        {
            this.gameContext = gameContext;
            Close();
        }

        public override void PostInitialize()
        {
            gameContext.PlayerController.HealthController.OnDeath += Open;
            gameContext.InputListener.OnConfirm += InputListener_OnConfirm;
        }

        void InputListener_OnConfirm()
        {
            // OnConfirm is subscribed from PostInitialize, so presses made before death are
            // ignored here.
            if (IsOpen == false)
                return;
            
            MainApplication.LoadMainMenuScene();
            // Unsubscribes so a second Confirm cannot start another menu load.
            gameContext.InputListener.OnConfirm -= InputListener_OnConfirm;
        }

        public override void Open()
        {
            base.Open();
            gameContext.InputListener.SwitchInputMap(Input.InputListener.InputMaps.UI);
            Time.timeScale = 0;
            deathUiPanel.Show();
        }

        public override void UpdateView()
        {
        }
    }
}
