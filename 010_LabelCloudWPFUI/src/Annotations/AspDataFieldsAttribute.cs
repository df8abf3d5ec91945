/*
 * Declares a marker attribute for methods and properties that holds no data.
 */
using System;

namespace LabelCloud.WPFUI.Annotations
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class AspDataFieldsAttribute : Attribute {}
}
