/*
 * A view that stores the game context and forwards Initialize and PostInitialize to its
 * HealthUiPanel; it does no per-frame work.
 */
using UnityEngine;

namespace PinAway.UI.Views.HealthView
{
    public class HealthUiView : UIViewBase
    {
        [SerializeField] HealthUiPanel healthUiPanel;
        public override void Initialize(IGameContext gameContext)
        {
            this.gameContext = gameContext;
            healthUiPanel.Initialize(gameContext);
        }

        public override void PostInitialize()
        {
            healthUiPanel.PostInitialize();
        }

        public override void UpdateView()
        {
        }
    }
}
