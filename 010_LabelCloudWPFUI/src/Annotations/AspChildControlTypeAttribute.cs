/*
 * Declares a class-level attribute that pairs a tag name with a control Type. AllowMultiple lets
 * one class carry several such pairs.
 */
using System;

namespace LabelCloud.WPFUI.Annotations {
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class AspChildControlTypeAttribute : Attribute {
    public AspChildControlTypeAttribute(string tagName, Type controlType) {
      TagName = tagName;
      ControlType = controlType;
    }

    public string TagName { get; private set; }

    public Type ControlType { get; private set; }
  }
}
