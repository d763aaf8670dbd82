using System;

namespace ExchangeRulesSupport
{
    /// <summary>
    /// A directory attribute value as the property filter compares it.
    /// </summary>
    public interface IADValue
    {
        IADValue Clone();

        bool Empty { get; }
    }

    [Serializable]
    public enum EnumADPropertyType
    {
        typeString = 0
    }

    /// <summary>
    /// How a property value is compared. The names differ between the parts that use it; each
    /// pair of aliases has one value, so stored rules keep their numbers.
    /// </summary>
    [Serializable]
    public enum EnumComparsionType
    {
        typeEquals = 0,
        equals = typeEquals,
        equalsTo = typeEquals,
        typeContains = 1,
        contains = typeContains,
        containst = typeContains
    }
}
