namespace LabelCloud.WPFUI.Annotations
{
  /// <summary>
  /// Specifies assertion type. If the assertion method argument satisifes the condition, then the execution continues.
  /// Otherwise, execution is assumed to be halted
  /// </summary>
  public enum AssertionConditionType
  {
    /// <summary>
    /// Values are fixed explicitly from 0 to 3, not left to declaration order.
    /// </summary>
    IS_TRUE = 0,

    IS_FALSE = 1,

    IS_NULL = 2,

    IS_NOT_NULL = 3
  }
}
