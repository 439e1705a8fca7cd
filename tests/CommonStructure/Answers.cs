using System;
using System.Collections.Generic;
using Castle.DynamicProxy;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;

namespace SoftwareSystems.Tests.CommonStructure
{
    /// <summary>
    /// Elements (or helpers) made by the stand-in's factory whose named methods answer as the test says; every other
    /// member behaves as the factory's element.
    /// </summary>
    internal sealed class Answers<T> where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> answers = new Dictionary<string, Func<object[], object>>();

        /// <summary>The method (or property getter "get_X") <paramref name="name"/> answers what <paramref name="answer"/> gives for its arguments.</summary>
        public Answers<T> On(string name, Func<object[], object> answer)
        {
            answers[name] = answer;
            return this;
        }

        public Answers<T> On(string name, object answer)
        {
            return On(name, arguments => answer);
        }

        public T Create()
        {
            return (T)new ProxyGenerator().CreateInterfaceProxyWithTarget(typeof(T), ElementFactory.Create<T>(), new Interceptor(answers));
        }

        private sealed class Interceptor : IInterceptor
        {
            private readonly Dictionary<string, Func<object[], object>> answers;

            public Interceptor(Dictionary<string, Func<object[], object>> answers)
            {
                this.answers = answers;
            }

            public void Intercept(IInvocation invocation)
            {
                if (answers.TryGetValue(invocation.Method.Name, out Func<object[], object> answer))
                {
                    invocation.ReturnValue = answer(invocation.Arguments);
                }
                else
                {
                    invocation.Proceed();
                }
            }
        }
    }
}
