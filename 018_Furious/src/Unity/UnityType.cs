using System;
using System.Collections.Generic;
using PostSharp.Laos;

namespace Furious.Unity
{
    /// <summary>
    ///     Unity类型项
    /// </summary>
    public class UnityType
    {
        /// <summary>
        ///     类型
        /// </summary>
        private readonly Type interfaceType;

        /// <summary>
        ///     实现类
        /// </summary>
        private readonly Type mapToType;

        /// <summary>
        ///     生命周期
        /// </summary>
        private readonly LifetimePolicy lifetime;

        /// <summary>
        ///     构造配置
        /// </summary>
        private readonly Constructor constructor;

        /// <summary>
        ///     类型
        /// </summary>
        public Type InterfaceType
        {
            get { return interfaceType; }
        }

        /// <summary>
        ///     实现类
        /// </summary>
        public Type MapToType
        {
            get { return mapToType; }
        }

        /// <summary>
        ///     生命周期
        /// </summary>
        public LifetimePolicy Lifetime
        {
            get { return lifetime; }
        }

        /// <summary>
        /// 属性配置集合.
        /// </summary>
        public List<PropertyParam> Propertys
        {
            get { return propertys; }
        }

        /// <summary>
        ///     构造配置
        /// </summary>
        public Constructor Constructor
        {
            get { return constructor; }
        }

        /// <summary>
        /// 属性配置集合.
        /// </summary>
        private readonly List<PropertyParam> propertys = new List<PropertyParam>();

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="interfaceType"> 类型 </param>
        /// <param name="mapToType"> 实现类 </param>
        /// <param name="lifetime"> 生命周期 </param>
        /// <param name="constructor"> 构造配置 </param>
        public UnityType(Type interfaceType, Type mapToType, LifetimePolicy lifetime,Constructor constructor)
        {
            this.interfaceType = interfaceType;
            // Constructor may be null when the XML gives none.
            this.constructor = constructor;
            this.mapToType = mapToType;
            this.lifetime = lifetime;
        }
    }
}
