// Stand-in for the Ninject package, which NuGet does not serve here: only the members this site calls.
// A binding maps a service type to a method; TryGet builds a bound or concrete class by resolving its constructor's parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingToSyntax<T> Bind<T>();
        object TryGet(Type service);
    }

    public class BindingToSyntax<T>
    {
        private readonly Dictionary<Type, Func<IKernel, object>> bindings;

        public BindingToSyntax(Dictionary<Type, Func<IKernel, object>> b)
        {
            bindings = b;
        }

        public void To<TImplementation>() where TImplementation : T
        {
            bindings[typeof(T)] = k => StandardKernel.Build(k, typeof(TImplementation));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            bindings[typeof(T)] = k => method(k);
        }
    }

    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public BindingToSyntax<T> Bind<T>()
        {
            return new BindingToSyntax<T>(bindings);
        }

        public object TryGet(Type service)
        {
            Func<IKernel, object> binding;
            if (bindings.TryGetValue(service, out binding))
            {
                return binding(this);
            }
            return service.IsAbstract || service.IsInterface || service.IsValueType || service == typeof(string) ? null : Build(this, service);
        }

        internal static object Build(IKernel kernel, Type type)
        {
            var ctor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            // Parameters that cannot be resolved are passed as null. Ninject instead picks a
            // constructor whose parameters it can all resolve.
            return ctor == null ? null : ctor.Invoke(ctor.GetParameters().Select(p => kernel.TryGet(p.ParameterType)).ToArray());
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }
}
