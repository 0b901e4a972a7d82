// Stand-in for Unity's Input System package: action maps and actions as the generated input class makes them.
// StandIn.SetControl plays a device: a non-zero value raises performed on every enabled action bound to that
// control's path, zero raises canceled. A callback that throws is logged and the others still run.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType
    {
        Value,
        Button
    }

    public sealed class InputActionMap
    {
        readonly List<InputAction> actions = new List<InputAction>();

        public InputActionMap(string name = null) => this.name = name;

        public string name { get; }

        /// <summary>
        /// The action type is ignored here, while in Unity it decides how the action moves through
        /// its phases.
        /// </summary>
        public InputAction AddAction(string name, InputActionType type = default, string binding = null)
        {
            var action = new InputAction(name, binding);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(a => a.Enable());

        public void Disable() => actions.ForEach(a => a.Disable());
    }

    public sealed class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();
        readonly string binding;

        internal InputAction(string name, string binding)
        {
            this.name = name;
            this.binding = binding;
        }

        public string name { get; }

        /// <summary>
        /// There is no started event here; Unity raises started before performed.
        /// </summary>
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public void Enable()
        {
            if (!enabledActions.Contains(this))
                enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        internal static void SetControl(string path, object value)
        {
            var released = value.Equals(0f) || value.Equals(Vector2.zero);
            foreach (var action in enabledActions.Where(a => a.binding == path).ToList())
            {
                var handlers = released ? action.canceled : action.performed;
                foreach (var handler in handlers?.GetInvocationList() ?? Array.Empty<Delegate>())
                {
                    try
                    {
                        ((Action<CallbackContext>)handler)(new CallbackContext(value, !released));
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        public readonly struct CallbackContext
        {
            readonly object value;

            internal CallbackContext(object value, bool performed)
            {
                this.value = value;
                this.performed = performed;
            }

            public bool performed { get; }
            public bool canceled => !performed;

            public TValue ReadValue<TValue>() where TValue : struct => (TValue)value;
        }
    }
}
