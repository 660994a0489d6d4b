// Stand-in for the Input System's controls (InputControl, AxisControl, ButtonControl, KeyControl, Vector2Control,
// StickControl, DpadControl): each holds the value that the host set and the values sampled at the last two frames.
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public abstract class InputControl
    {
        internal readonly List<InputControl> children = new List<InputControl>();

        protected InputControl(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public string displayName { get; set; }

        public string shortDisplayName { get; set; }

        public InputControl parent { get; internal set; }

        public InputDevice device => this as InputDevice ?? parent?.device;

        public string path => parent == null ? "/" + name : parent.path + "/" + name;

        public string layout { get; internal set; }

        public IReadOnlyList<InputControl> allControls
        {
            get
            {
                List<InputControl> all = new List<InputControl>();
                foreach (InputControl c in children)
                {
                    all.Add(c);
                    all.AddRange(c.allControls);
                }
                return all;
            }
        }

        public abstract object ReadValueAsObject();

        /// <summary>True when the control is away from its default value.</summary>
        public virtual bool IsActuated(float threshold = 0f) => false;

        internal T Add<T>(T child) where T : InputControl
        {
            child.parent = this;
            children.Add(child);
            return child;
        }

        /// <summary>Takes the value the host set as this frame's value (called at the start of each frame).</summary>
        internal virtual void Sample()
        {
            foreach (InputControl c in children)
            {
                c.Sample();
            }
        }

        internal virtual void ResetState()
        {
            foreach (InputControl c in children)
            {
                c.ResetState();
            }
        }

        public override string ToString() => GetType().Name + ":" + path;
    }

    public abstract class InputControl<TValue> : InputControl where TValue : struct
    {
        protected InputControl(string name) : base(name)
        {
        }

        public abstract TValue ReadValue();

        public abstract TValue ReadValueFromPreviousFrame();

        public override object ReadValueAsObject() => ReadValue();
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class AxisControl : InputControl<float>
    {
        internal float requested;
        internal bool releaseAfterSample;
        internal float current;
        internal float previous;

        public AxisControl(string name) : base(name)
        {
        }

        public override float ReadValue() => current;

        public override float ReadValueFromPreviousFrame() => previous;

        public override bool IsActuated(float threshold = 0f) => Mathf.Abs(current) > threshold;

        /// <summary>Sets the value that the next frame reads (host side).</summary>
        internal virtual void Set(float value, bool forOneFrame)
        {
            requested = value;
            releaseAfterSample = forOneFrame;
        }

        internal override void Sample()
        {
            previous = current;
            current = requested;
            if (releaseAfterSample)
            {
                requested = 0f;
                releaseAfterSample = false;
            }
        }

        internal override void ResetState()
        {
            requested = current = previous = 0f;
            releaseAfterSample = false;
        }
    }

    public class ButtonControl : AxisControl
    {
        public ButtonControl(string name) : base(name)
        {
        }

        public float pressPoint { get; set; } = 0.5f;

        public bool isPressed => current >= pressPoint;

        public bool wasPressedThisFrame => current >= pressPoint && previous < pressPoint;

        public bool wasReleasedThisFrame => current < pressPoint && previous >= pressPoint;
    }

    public class KeyControl : ButtonControl
    {
        public KeyControl(Key key) : base(key.ToString().ToLowerInvariant())
        {
            keyCode = key;
            displayName = key.ToString();
        }

        public Key keyCode { get; }
    }

    /// <summary>A button whose value follows one direction of a 2D control (stick or d-pad up/down/left/right).</summary>
    internal sealed class DirectionButtonControl : ButtonControl
    {
        private readonly AxisControl axis;
        private readonly float sign;

        internal DirectionButtonControl(string name, AxisControl axis, float sign) : base(name)
        {
            this.axis = axis;
            this.sign = sign;
        }

        internal override void Set(float value, bool forOneFrame) => axis.Set(value * sign, forOneFrame);

        internal override void Sample()
        {
            previous = current;
            current = Mathf.Max(0f, axis.current * sign);
        }
    }

    public class Vector2Control : InputControl<Vector2>
    {
        public Vector2Control(string name) : base(name)
        {
            x = Add(new AxisControl("x"));
            y = Add(new AxisControl("y"));
        }

        public AxisControl x { get; }

        public AxisControl y { get; }

        public override Vector2 ReadValue() => new Vector2(x.current, y.current);

        public override Vector2 ReadValueFromPreviousFrame() => new Vector2(x.previous, y.previous);

        public override bool IsActuated(float threshold = 0f) => ReadValue().magnitude > threshold;

        internal void Set(Vector2 value, bool forOneFrame)
        {
            x.Set(value.x, forOneFrame);
            y.Set(value.y, forOneFrame);
        }
    }

    public class StickControl : Vector2Control
    {
        public StickControl(string name) : base(name)
        {
            up = Add(new DirectionButtonControl("up", y, 1f));
            down = Add(new DirectionButtonControl("down", y, -1f));
            left = Add(new DirectionButtonControl("left", x, -1f));
            right = Add(new DirectionButtonControl("right", x, 1f));
        }

        public ButtonControl up { get; }

        public ButtonControl down { get; }

        public ButtonControl left { get; }

        public ButtonControl right { get; }
    }

    public class DpadControl : StickControl
    {
        public DpadControl(string name) : base(name)
        {
        }
    }
}
