/*
 * Declares a repeatable class attribute that keeps the one string given to its constructor in a
 * read-only Attribute property.
 */
using System;

namespace LabelCloud.WPFUI.Annotations {
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public sealed class AspRequiredAttributeAttribute : Attribute {
    public AspRequiredAttributeAttribute([NotNull] string attribute) {
      Attribute = attribute;
    }

    public string Attribute { get; private set; }
  }
}
