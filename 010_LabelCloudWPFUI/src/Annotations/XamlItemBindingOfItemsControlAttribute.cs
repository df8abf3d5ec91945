/*
 * Declares a marker attribute with no members, allowed only on properties.
 */
using System;

namespace LabelCloud.WPFUI.Annotations
{
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class XamlItemBindingOfItemsControlAttribute : Attribute {}
}
