/*
 * Declares a marker attribute with no members that may be applied to methods.
 */
using System;

namespace LabelCloud.WPFUI.Annotations {
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class RazorWriteLiteralMethodAttribute : Attribute {}
}
