/*
 * Collects the UIViewBase components among its children once in Initialize and relays the
 * lifecycle calls to them: Initialize with the game context, then PostInitialize, then UpdateView
 * on each UpdateManager call. GetView returns the first collected view of the requested type, or
 * null if there is none.
 */
using System.Collections.Generic;
using System.Linq;
using PinAway.UI.Views;
using UnityEngine;

namespace PinAway.UI
{
    public class UIManager : MonoBehaviour, IUIManager, ISubManager
    {
        List<UIViewBase> views;
        public void Initialize(IGameContext gameContext)
        {
            views = GetComponentsInChildren<UIViewBase>().ToList();
            foreach (var uiViewBase in views)
            {
                uiViewBase.Initialize(gameContext);
            }
        }

        public void PostInitialize()
        {
            foreach (var uiViewBase in views)
            {
                uiViewBase.PostInitialize();
            }
        }

        public void UpdateManager()
        {
            foreach (var uiViewBase in views)
            {
                uiViewBase.UpdateView();
            }
        }

        public T GetView<T>() where T : UIViewBase
        {
            return views.OfType<T>().FirstOrDefault();
        }
    }
}
