// Stand-in for UnityEngine.UI.Slider and Scrollbar: values clamped to their range (whole numbers / steps), raising
// onValueChanged when they change; move events step them.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private Direction m_Direction;

        [SerializeField]
        private float m_MinValue;

        [SerializeField]
        private float m_MaxValue = 1f;

        [SerializeField]
        private bool m_WholeNumbers;

        [SerializeField]
        protected float m_Value;

        [SerializeField]
        private SliderEvent m_OnValueChanged = new SliderEvent();

        [SerializeField]
        private RectTransform m_FillRect;

        [SerializeField]
        private RectTransform m_HandleRect;

        public RectTransform fillRect
        {
            get => m_FillRect;
            set => m_FillRect = value;
        }

        public RectTransform handleRect
        {
            get => m_HandleRect;
            set => m_HandleRect = value;
        }

        public Direction direction
        {
            get => m_Direction;
            set => m_Direction = value;
        }

        public float minValue
        {
            get => m_MinValue;
            set
            {
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        public float maxValue
        {
            get => m_MaxValue;
            set
            {
                m_MaxValue = value;
                Set(m_Value, true);
            }
        }

        public bool wholeNumbers
        {
            get => m_WholeNumbers;
            set
            {
                m_WholeNumbers = value;
                Set(m_Value, true);
            }
        }

        public virtual float value
        {
            get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value;
            set => Set(value, true);
        }

        public float normalizedValue
        {
            get => Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value);
            set => this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value);
        }

        public SliderEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        private float stepSize => m_WholeNumbers ? 1f : (m_MaxValue - m_MinValue) * 0.1f;

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        private float ClampValue(float input)
        {
            float newValue = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            return m_WholeNumbers ? Mathf.Round(newValue) : newValue;
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(newValue);
            }
        }

        private bool reverseValue => m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;

        private bool horizontal => m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft;

        private bool MayDrag(PointerEventData eventData) => IsActive() && IsInteractable() && eventData.button == PointerEventData.InputButton.Left;

        /// <summary>Sets the value from where the pointer is along the handle's (or fill's) parent rectangle.</summary>
        private void UpdateDrag(PointerEventData eventData)
        {
            RectTransform clickRect = (m_HandleRect != null ? m_HandleRect.parent : m_FillRect != null ? m_FillRect.parent : null) as RectTransform;
            if (clickRect == null || !RectTransformUtility.ScreenPointToLocalPointInRectangle(clickRect, eventData.position, null, out Vector2 local))
            {
                return;
            }
            Rect r = clickRect.rect;
            float size = horizontal ? r.width : r.height;
            if (size <= 0f)
            {
                return;
            }
            float t = Mathf.Clamp01(((horizontal ? local.x : local.y) - (horizontal ? r.x : r.y)) / size);
            normalizedValue = reverseValue ? 1f - t : t;
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (!MayDrag(eventData))
            {
                return;
            }
            base.OnPointerDown(eventData);
            UpdateDrag(eventData);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (MayDrag(eventData))
            {
                UpdateDrag(eventData);
            }
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;

        public override void OnMove(AxisEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                base.OnMove(eventData);
                return;
            }
            bool alongAxis = horizontal ? eventData.moveDir == MoveDirection.Left || eventData.moveDir == MoveDirection.Right : eventData.moveDir == MoveDirection.Up || eventData.moveDir == MoveDirection.Down;
            if (!alongAxis)
            {
                base.OnMove(eventData);
                return;
            }
            bool increase = eventData.moveDir == MoveDirection.Right || eventData.moveDir == MoveDirection.Up;
            Set(value + (increase != reverseValue ? stepSize : -stepSize));
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private Direction m_Direction;

        [SerializeField]
        private float m_Value;

        [SerializeField]
        private float m_Size = 0.2f;

        [SerializeField]
        private int m_NumberOfSteps;

        [SerializeField]
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public Direction direction
        {
            get => m_Direction;
            set => m_Direction = value;
        }

        /// <summary>0..1, snapped to the steps when there are more than one.</summary>
        public float value
        {
            get
            {
                float v = m_Value;
                if (m_NumberOfSteps > 1)
                {
                    v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                }
                return v;
            }
            set => Set(value, true);
        }

        public float size
        {
            get => m_Size;
            set => m_Size = Mathf.Clamp01(value);
        }

        public int numberOfSteps
        {
            get => m_NumberOfSteps;
            set => m_NumberOfSteps = value;
        }

        public ScrollEvent onValueChanged
        {
            get => m_OnValueChanged;
            set => m_OnValueChanged = value;
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        private void Set(float input, bool sendCallback)
        {
            float currentValue = value;
            m_Value = Mathf.Clamp01(input);
            if (currentValue != value && sendCallback)
            {
                m_OnValueChanged.Invoke(value);
            }
        }

        public override void OnMove(AxisEventData eventData)
        {
            bool horizontal = m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft;
            bool alongAxis = horizontal ? eventData.moveDir == MoveDirection.Left || eventData.moveDir == MoveDirection.Right : eventData.moveDir == MoveDirection.Up || eventData.moveDir == MoveDirection.Down;
            if (!IsActive() || !IsInteractable() || !alongAxis)
            {
                base.OnMove(eventData);
                return;
            }
            bool reverse = m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom;
            bool increase = eventData.moveDir == MoveDirection.Right || eventData.moveDir == MoveDirection.Up;
            float step = m_NumberOfSteps > 1 ? 1f / (m_NumberOfSteps - 1) : 0.1f;
            Set(value + (increase != reverse ? step : -step), true);
        }
    }
}
