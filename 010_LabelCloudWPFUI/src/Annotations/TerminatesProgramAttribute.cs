/*
 * Declares a method-only marker attribute marked Obsolete, whose message points users to
 * ContractAnnotation.
 */
using System;

namespace LabelCloud.WPFUI.Annotations
{
  [Obsolete("Use [ContractAnnotation('=> halt')] instead")]
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class TerminatesProgramAttribute : Attribute {}
}
