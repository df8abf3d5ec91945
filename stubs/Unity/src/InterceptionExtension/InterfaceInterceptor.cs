// Stand-in for Microsoft.Practices.Unity.InterceptionExtension 2.x: makes a proxy that implements an
// interface and runs its interception behaviors around every call before the target's method (the
// proxy type is made by Castle DynamicProxy).
using System;
using System.Collections.Generic;
using System.Reflection;
using Castle.DynamicProxy;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public class InterfaceInterceptor
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public bool CanIntercept(Type t)
        {
            return t.IsInterface;
        }

        /// <summary>
        /// A proxy of interface t that is also an IInterceptingProxy. Calls go through the behaviors
        /// added to it and end on target (which may be null when the behaviors answer every call).
        /// </summary>
        public IInterceptingProxy CreateProxy(Type t, object target, params Type[] additionalInterfaces)
        {
            if (!CanIntercept(t))
                throw new ArgumentException("InterfaceInterceptor intercepts interfaces only: " + t, "t");
            var interfaces = new List<Type> { typeof(IInterceptingProxy) };
            if (additionalInterfaces != null)
                interfaces.AddRange(additionalInterfaces);
            return (IInterceptingProxy)Generator.CreateInterfaceProxyWithoutTarget(t, interfaces.ToArray(), new BehaviorInterceptor(target));
        }

        private class BehaviorInterceptor : IInterceptor
        {
            private readonly object target;
            private readonly List<IInterceptionBehavior> behaviors = new List<IInterceptionBehavior>();

            public BehaviorInterceptor(object target)
            {
                this.target = target;
            }

            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.DeclaringType == typeof(IInterceptingProxy))
                {
                    var behavior = (IInterceptionBehavior)invocation.Arguments[0];
                    if (behavior == null)
                        throw new ArgumentNullException("interceptor");
                    lock (behaviors)
                        behaviors.Add(behavior);
                    return;
                }

                var input = new VirtualMethodInvocation(target, invocation.Method, invocation.Arguments);
                IInterceptionBehavior[] chain;
                lock (behaviors)
                    chain = behaviors.FindAll(b => b.WillExecute).ToArray();
                IMethodReturn result = Step(chain, 0)(input, null);

                if (result.Exception != null)
                    throw result.Exception;
                ParameterInfo[] parameters = invocation.Method.GetParameters();
                for (int i = 0, k = 0; i < parameters.Length; i++)
                {
                    if (parameters[i].ParameterType.IsByRef && k < result.Outputs.Count)
                        invocation.SetArgumentValue(i, result.Outputs[k++]);
                }
                invocation.ReturnValue = result.ReturnValue;
            }

            // Behavior i gets a getNext giving behavior i+1; after the last one comes the call on the target.
            private InvokeInterceptionBehaviorDelegate Step(IInterceptionBehavior[] chain, int index)
            {
                if (index >= chain.Length)
                    return (input, ignored) => InvokeTarget(input);
                IInterceptionBehavior behavior = chain[index];
                return (input, ignored) => behavior.Invoke(input, () => Step(chain, index + 1));
            }

            private IMethodReturn InvokeTarget(IMethodInvocation input)
            {
                var arguments = new object[input.Arguments.Count];
                input.Arguments.CopyTo(arguments, 0);
                try
                {
                    object returnValue = input.MethodBase.Invoke(target, arguments);
                    ParameterInfo[] parameters = input.MethodBase.GetParameters();
                    var outputs = new List<object>();
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        if (parameters[i].ParameterType.IsByRef)
                            outputs.Add(arguments[i]);
                    }
                    return input.CreateMethodReturn(returnValue, outputs.ToArray());
                }
                catch (TargetInvocationException e)
                {
                    return input.CreateExceptionMethodReturn(e.InnerException);
                }
                catch (TargetException)
                {
                    // No target (a proxy made with null) and no handler that answered the call.
                    return input.CreateExceptionMethodReturn(new NullReferenceException(
                        "The proxy has no target for " + input.MethodBase.DeclaringType + "." + input.MethodBase.Name));
                }
            }
        }
    }
}
