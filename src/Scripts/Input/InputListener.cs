/*
 * A single shared listener wraps the generated input actions and turns them into plain OnConfirm,
 * OnCancel and OnMove events. Callers choose which map feeds those events through SwitchInputMap
 * or CurrentGameplayActions. Every switch first removes all handlers and then attaches only the
 * chosen map's handlers, so each press raises an event once. The Gameplay map supplies movement
 * and cancel, and the UI map supplies confirm and cancel.
 */
using System;
using Gameplay.Input;
using UnityEngine;
using UnityEngine.InputSystem;

namespace PinAway.Input
{
    public class InputListener
    {
        static InputListener instance;

        InputActionMap currentGameplayActions;

        Vector2 touchStartPosition;

        public const string GameplayActionsName = "Gameplay";
        public const string UIActionsName = "UI";

        /// <summary>
        /// Created lazily on first access. The constructor also stores itself here, so a later `new
        /// InputListener()` replaces this instance.
        /// </summary>
        public static InputListener Instance => instance ?? (instance = new InputListener());

        public InputActionMap CurrentGameplayActions
        {
            get => currentGameplayActions;
            // value must not be null, because value.name is read. A map with any other name is
            // stored but left with no handlers attached.
            set
            {
                // Removing handlers that were never added does nothing in C# events, so clearing
                // both maps is harmless and stops duplicates when the same map is chosen twice.
                UnsubscribeAllEvents();
                switch (value.name)
                {
                    case GameplayActionsName:
                        SubscribeToGameplayEvents();
                        break;
                    case UIActionsName:
                        SubscribeToUIEvents();
                        break;
                }
                currentGameplayActions = value;
            }
        }

        GameplayInputActions GameplayInputActions { get; }

        public event Action OnConfirm;
        public event Action OnCancel;
        public event Action<Vector2> OnMove;
        /// <summary>
        /// Disables the previous instance's actions before enabling its own. No events fire until a
        /// map is chosen, because no handlers are attached here.
        /// </summary>
        public InputListener()
        {
            instance?.GameplayInputActions.Disable();
            GameplayInputActions = new GameplayInputActions();
            GameplayInputActions.Enable();

            instance = this;
        }

        public void SwitchInputMap(InputMaps inputMap)
        {
            CurrentGameplayActions = inputMap switch
            {
                InputMaps.Gameplay => GameplayInputActions.Gameplay,
                InputMaps.UI => GameplayInputActions.UI,
                _ => throw new ArgumentOutOfRangeException(nameof(inputMap), inputMap, null)
            };
        }

        void UnsubscribeAllEvents()
        {
            UnsubscribeToGameplayEvents();
            UnsubscribeToUIEvents();
        }

        void SubscribeToGameplayEvents()
        {
            GameplayInputActions.Gameplay.Movement.performed += GameplayInputActions_OnMovementPerformed;
            // Release goes to the same handler, which sends Vector2.zero so listeners stop moving.
            GameplayInputActions.Gameplay.Movement.canceled += GameplayInputActions_OnMovementPerformed;
            // Cancel in either map raises the same OnCancel, so listeners cannot tell which map it
            // came from.
            GameplayInputActions.Gameplay.Cancel.performed += GameplayInputActions_OnCancel;
        }

        void SubscribeToUIEvents()
        {
            GameplayInputActions.UI.Confirm.performed += GameplayInputActions_OnConfirm;
            GameplayInputActions.UI.Cancel.performed += GameplayInputActions_OnCancel;
        }

        void UnsubscribeToGameplayEvents()
        {
            GameplayInputActions.Gameplay.Movement.performed -= GameplayInputActions_OnMovementPerformed;
            GameplayInputActions.Gameplay.Movement.canceled -= GameplayInputActions_OnMovementPerformed;
            GameplayInputActions.Gameplay.Cancel.performed -= GameplayInputActions_OnCancel;
        }

        void UnsubscribeToUIEvents()
        {
            GameplayInputActions.UI.Confirm.performed -= GameplayInputActions_OnConfirm;
            GameplayInputActions.UI.Cancel.performed -= GameplayInputActions_OnCancel;
        }

        void GameplayInputActions_OnMovementPerformed(InputAction.CallbackContext ctx)
        {
            if (ctx.performed)
                OnMove?.Invoke(ctx.ReadValue<Vector2>());
            else if (ctx.canceled)
                OnMove?.Invoke(Vector2.zero);
        }

        void GameplayInputActions_OnConfirm(InputAction.CallbackContext ctx)
        {
            OnConfirm?.Invoke();
        }

        void GameplayInputActions_OnCancel(InputAction.CallbackContext obj)
        {
            OnCancel?.Invoke();
        }
        
        /// <summary>
        /// Detaches handlers, then disables and disposes the generated actions this instance
        /// created.
        /// </summary>
        ~InputListener()
        {
            UnsubscribeAllEvents();
            GameplayInputActions.Disable();
            GameplayInputActions.Dispose();
        }

        public enum InputMaps
        {
            Gameplay,
            UI
        }
    }
}
