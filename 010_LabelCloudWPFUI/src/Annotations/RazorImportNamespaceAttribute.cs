/*
 * Declares a repeatable assembly-level attribute that keeps its constructor string in a read-only
 * Name property.
 */
using System;

namespace LabelCloud.WPFUI.Annotations
{
  [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
  public sealed class RazorImportNamespaceAttribute : Attribute
  {
    public RazorImportNamespaceAttribute(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }
  }
}
