/*
 * Base class for panels; it stores the game context passed to Initialize so subclasses can use it.
 */
using UnityEngine;

namespace PinAway.UI.Views
{
    public abstract class UIPanelBase : MonoBehaviour
    {
        protected IGameContext gameContext;
        public virtual void Initialize(IGameContext gameContext)
        {
            this.gameContext = gameContext;
        }
    }
}
