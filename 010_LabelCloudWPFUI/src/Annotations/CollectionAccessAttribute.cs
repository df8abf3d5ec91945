/*
 * Declares an attribute for constructors, methods and properties that stores one
 * CollectionAccessType value. That type is a flags enum, so combined values can be passed.
 */
using System;

namespace LabelCloud.WPFUI.Annotations
{
  [AttributeUsage(
    AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
  public sealed class CollectionAccessAttribute : Attribute
  {
    public CollectionAccessAttribute(CollectionAccessType collectionAccessType)
    {
      CollectionAccessType = collectionAccessType;
    }

    public CollectionAccessType CollectionAccessType { get; private set; }
  }
}
