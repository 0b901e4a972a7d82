/*
 * Builds two input action maps in code. Gameplay holds a stick Movement value and an Escape Cancel
 * button, and UI holds a Space Confirm and an Escape Cancel. Enable and Disable switch both maps
 * together, and Dispose only disables them. The GameplayActions and UIActions structs are light
 * views, made fresh on each property read, that hand out the same action objects. Each view
 * converts implicitly to its map.
 */
using System;
using UnityEngine.InputSystem;

namespace Gameplay.Input
{
    public partial class GameplayInputActions : IDisposable
    {
        readonly InputActionMap m_Gameplay;
        readonly InputAction m_Gameplay_Movement;
        readonly InputAction m_Gameplay_Cancel;
        readonly InputActionMap m_UI;
        readonly InputAction m_UI_Confirm;
        readonly InputAction m_UI_Cancel;

        public GameplayInputActions()
        {
            m_Gameplay = new InputActionMap("Gameplay");
            m_Gameplay_Movement = m_Gameplay.AddAction("Movement", InputActionType.Value, "<Gamepad>/leftStick");
            // Both maps bind Escape, so while both are enabled one Escape press raises both Cancel
            // actions.
            m_Gameplay_Cancel = m_Gameplay.AddAction("Cancel", InputActionType.Button, "<Keyboard>/escape");
            m_UI = new InputActionMap("UI");
            m_UI_Confirm = m_UI.AddAction("Confirm", InputActionType.Button, "<Keyboard>/space");
            m_UI_Cancel = m_UI.AddAction("Cancel", InputActionType.Button, "<Keyboard>/escape");
        }

        public void Dispose()
        {
            Disable();
        }

        public void Enable()
        {
            m_Gameplay.Enable();
            m_UI.Enable();
        }

        public void Disable()
        {
            m_Gameplay.Disable();
            m_UI.Disable();
        }

        /// <summary>
        /// A new struct is made on each read, but it wraps the same actions, so handlers added
        /// through one read are seen through any other.
        /// </summary>
        public GameplayActions Gameplay => new GameplayActions(this);

        public UIActions UI => new UIActions(this);

        public struct GameplayActions
        {
            readonly GameplayInputActions m_Wrapper;
            public GameplayActions(GameplayInputActions wrapper) { m_Wrapper = wrapper; }
            public InputAction Movement => m_Wrapper.m_Gameplay_Movement;
            public InputAction Cancel => m_Wrapper.m_Gameplay_Cancel;
            public InputActionMap Get() { return m_Wrapper.m_Gameplay; }
            public static implicit operator InputActionMap(GameplayActions set) { return set.Get(); }
        }

        public struct UIActions
        {
            readonly GameplayInputActions m_Wrapper;
            public UIActions(GameplayInputActions wrapper) { m_Wrapper = wrapper; }
            public InputAction Confirm => m_Wrapper.m_UI_Confirm;
            public InputAction Cancel => m_Wrapper.m_UI_Cancel;
            public InputActionMap Get() { return m_Wrapper.m_UI; }
            public static implicit operator InputActionMap(UIActions set) { return set.Get(); }
        }
    }
}
