/*
 * Declares an empty attribute class restricted to methods, with no stored data.
 */
using System;

namespace LabelCloud.WPFUI.Annotations
{
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class LinqTunnelAttribute : Attribute
  {
  }
}
