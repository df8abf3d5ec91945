using System;

namespace LabelCloud.WPFUI.Annotations
{
  /// <summary>
  /// Indicates the condition parameter of the assertion method.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter)]
  public sealed class AssertionConditionAttribute : Attribute
  {
    /// <summary>
    /// The condition kind is fixed here, since the setter is private.
    /// </summary>
    public AssertionConditionAttribute(AssertionConditionType conditionType)
    {
      ConditionType = conditionType;
    }

    /// <summary>
    /// Gets condition type
    /// </summary>
    public AssertionConditionType ConditionType { get; private set; }
  }
}
