/*
 * Declares a property attribute that holds one boolean, CreateConstructorReferences. Its private
 * setter fixes the value at construction.
 */
using System;

namespace LabelCloud.WPFUI.Annotations
{
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class AspTypePropertyAttribute : Attribute {
    public bool CreateConstructorReferences { get; private set; }

    public AspTypePropertyAttribute(bool createConstructorReferences) {
      CreateConstructorReferences = createConstructorReferences;
    }
  }
}
