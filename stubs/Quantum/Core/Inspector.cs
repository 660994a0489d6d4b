// Stand-in for Quantum.Inspector: the attributes that Quantum's generated and DSL code puts on fields for its editors.
// They only carry their arguments; nothing reads them at run time.
using System;

namespace Quantum.Inspector
{
    public enum DrawIfCompareOperator
    {
        Equal,
        NotEqual,
        Less,
        LessOrEqual,
        Greater,
        GreaterOrEqual
    }

    public enum DrawIfHideType
    {
        Hide,
        ReadOnly
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspectorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
            Header = header;
        }

        public string Header { get; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class DrawIfAttribute : Attribute
    {
        public DrawIfAttribute(string fieldName, long value, DrawIfCompareOperator compare = DrawIfCompareOperator.Equal, DrawIfHideType hide = DrawIfHideType.Hide)
        {
            FieldName = fieldName;
            Value = value;
            Compare = compare;
            Hide = hide;
        }

        public string FieldName { get; }
        public long Value { get; }
        public DrawIfCompareOperator Compare { get; }
        public DrawIfHideType Hide { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ArrayLengthAttribute : Attribute
    {
        public ArrayLengthAttribute(int length)
        {
            MinLength = MaxLength = length;
        }

        public ArrayLengthAttribute(int minLength, int maxLength)
        {
            MinLength = minLength;
            MaxLength = maxLength;
        }

        public int MinLength { get; }
        public int MaxLength { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DictionaryAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DynamicCollectionAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MaxStringByteCountAttribute : Attribute
    {
        public MaxStringByteCountAttribute(int byteCount, string encoding = "Unicode")
        {
            ByteCount = byteCount;
            Encoding = encoding;
        }

        public int ByteCount { get; }
        public string Encoding { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DegreesAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class OptionalAttribute : Attribute
    {
        public OptionalAttribute(string enabledPropertyPath = null)
        {
            EnabledPropertyPath = enabledPropertyPath;
        }

        public string EnabledPropertyPath { get; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
            Tooltip = tooltip;
        }

        public string Tooltip { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ExcludeFromPrototypeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AllocateOnComponentAddedAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FreeOnComponentRemovedAttribute : Attribute
    {
    }
}

namespace Quantum.Core
{
    /// <summary>The SDK's core namespace (imported by generated code).</summary>
    internal static class CoreNamespace
    {
    }
}
