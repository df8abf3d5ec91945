using System;

namespace LabelCloud.WPFUI.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Default equals Itself (1). WithMembers is 1 | 2 = 3, so it covers both bits.
    /// </summary>
    Default = Itself,
    Itself = 1,
    /// <summary>Members of the type marked with the attribute are considered used.</summary>
    Members = 2,
    /// <summary>Entity marked with the attribute and all its members used.</summary>
    WithMembers = Itself | Members
  }
}
