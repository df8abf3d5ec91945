/*
 * Records a method's name, declaring type and parameter types so that a call can travel as data
 * and be bound again by reflection on the receiving side. Generic methods are rejected with a
 * logged error and an exception.
 */
using System;
using System.Reflection;
using log4net;
using Selvirio.Formatter;
using Selvirio.Properties;

namespace Selvirio.Communication
{
    public class MethodDescriptor
    {
        internal String name;
        /// <summary>
        /// These internal fields are set directly by MethodDescriptorSerializer, which builds the
        /// object through the parameterless constructor.
        /// </summary>
        internal Type   declaringType;
        internal Type[] argumentTypes;
        public String Name => name;
        public Type DeclaringType => declaringType;
        public Type[] ArgumentTypes => argumentTypes;
        private readonly log4net.ILog logger = LogManager.GetLogger(typeof(MethodDescriptor));

        public MethodDescriptor()
        {
        }

        public MethodDescriptor(MethodBase methodInfo)
        {
            if (methodInfo.IsGenericMethod)
            {
                logger.ErrorFormat(LoggerResources.ERROR_0006, methodInfo.Name);
                throw new Exception(string.Format(LoggerResources.ERROR_0006, methodInfo.Name));
            }
            name = methodInfo.Name;
            declaringType = methodInfo.DeclaringType;
            ParameterInfo[] parameterInfos = methodInfo.GetParameters();
            argumentTypes = new Type[parameterInfos.Length];
            for (int i = 0; i < parameterInfos.Length; i++)
            {
                argumentTypes[i] = parameterInfos[i].ParameterType;
            }
        }

        public MethodInfo GetMethodInfo(Type targetType)
        {
            // Looks up a public or non-public instance method on targetType using the recorded
            // parameter types, and returns null when none matches.
            return targetType.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic, null, argumentTypes, null);
        }

    }

    
}
