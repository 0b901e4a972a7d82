/*
 * Abstract base for the views UIManager drives. Subclasses implement Initialize, PostInitialize
 * and UpdateView. Open and Close show or hide the view by setting its CanvasGroup's alpha,
 * interactability and raycast blocking, update IsOpen, and raise OnViewOpened or OnViewClosed with
 * the view.
 */
using System;
using UnityEngine;

namespace PinAway.UI.Views
{
    public abstract class UIViewBase : MonoBehaviour
    {
        [SerializeField] protected CanvasGroup canvasGroup;

        protected IGameContext gameContext;

        public bool IsOpen { get; private set; }

        public abstract void Initialize(IGameContext gameContext);

        public abstract void PostInitialize();

        public abstract void UpdateView();

        public event Action<UIViewBase> OnViewOpened;

        public event Action<UIViewBase> OnViewClosed;

        /// <summary>
        /// Overrides should call base so IsOpen, the canvas group state and the events stay
        /// consistent.
        /// </summary>
        public virtual void Open()
        {
            IsOpen = true;
            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;

            OnViewOpened?.Invoke(this);
        }

        public virtual void Close()
        {
            IsOpen = false;
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;

            OnViewClosed?.Invoke(this);
        }
    }
}
