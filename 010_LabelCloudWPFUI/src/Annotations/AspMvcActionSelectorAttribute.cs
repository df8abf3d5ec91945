/*
 * Declares a marker attribute with no members, for properties and parameters.
 */
using System;

namespace LabelCloud.WPFUI.Annotations {
  [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
  public sealed class AspMvcActionSelectorAttribute : Attribute {}
}
