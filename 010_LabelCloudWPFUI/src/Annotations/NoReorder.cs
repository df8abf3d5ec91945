/*
 * Declares an empty attribute class named NoReorder that can be used on any target.
 */
using System;

namespace LabelCloud.WPFUI.Annotations {
  [AttributeUsage(AttributeTargets.All)]
  public sealed class NoReorder : Attribute {
  }
}
