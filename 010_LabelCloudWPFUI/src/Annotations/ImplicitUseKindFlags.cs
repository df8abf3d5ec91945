using System;

namespace LabelCloud.WPFUI.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly.
  /// </summary>
  [Flags]
  public enum ImplicitUseKindFlags
  {
    /// <summary>
    /// Default is Access | Assign | InstantiatedWithFixedConstructorSignature = 1 | 2 | 4 = 7.
    /// InstantiatedNoFixedConstructorSignature (8) is not part of it.
    /// </summary>
    Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

    /// <summary>При доступе к члену класса.</summary>
    Access = 1,
    /// <summary>При присваивании значения члену класса.</summary>
    Assign = 2,
    /// <summary>
    /// При создании экземпляра класса.
    /// </summary>
    InstantiatedWithFixedConstructorSignature = 4,
    /// <summary>При создании экземпляра класса; сигнатура конструктора неизвестна, например при использовании dependency injection.</summary>
    InstantiatedNoFixedConstructorSignature = 8,
  }
}
