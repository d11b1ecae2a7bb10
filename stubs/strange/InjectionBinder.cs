// Stands in for StrangeIoC: the injection binder, which makes, keeps and injects the bound objects (strange.extensions.injector.impl).
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
	internal class InjectionBinder : IInjectionBinder
	{
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private readonly Dictionary<(Type, object), InjectionBinding> bindings = new Dictionary<(Type, object), InjectionBinding>();

		private readonly Dictionary<Type, List<InjectionPoint>> pointsByType = new Dictionary<Type, List<InjectionPoint>>();

		private readonly Dictionary<Type, List<MethodInfo>> postConstructsByType = new Dictionary<Type, List<MethodInfo>>();

		// Values bound while the context maps its bindings wait for the rest of the bindings; later ones are injected at once.
		private bool valuesWait = true;

		public InjectionBinder()
		{
			Bind<IInjectionBinder>().ToValue(this);
		}

		public IInjectionBinding Bind<T>()
		{
			return Bind(typeof(T));
		}

		public T GetInstance<T>()
		{
			return (T)GetInstance(typeof(T), null);
		}

		public T GetInstance<T>(object name)
		{
			return (T)GetInstance(typeof(T), name);
		}

		// A new binding of a type takes the place of the type's unnamed binding, until it is given a name.
		internal InjectionBinding Bind(Type type)
		{
			InjectionBinding binding = new InjectionBinding(this, type);
			bindings.TryGetValue((type, null), out binding.displaced);
			bindings[(type, null)] = binding;
			return binding;
		}

		internal bool HasBinding(Type type)
		{
			return bindings.ContainsKey((type, null));
		}

		internal void Rename(InjectionBinding binding, object name)
		{
			InjectionBinding current;
			if (bindings.TryGetValue((binding.type, binding.name), out current) && current == binding)
			{
				if (binding.displaced != null)
				{
					bindings[(binding.type, binding.name)] = binding.displaced;
				}
				else
				{
					bindings.Remove((binding.type, binding.name));
				}
			}
			binding.displaced = null;
			binding.name = name;
			bindings[(binding.type, name)] = binding;
		}

		internal void ValueBound(InjectionBinding binding)
		{
			if (!valuesWait)
			{
				InjectValue(binding);
			}
		}

		// Called by the context once its bindings are mapped: the values bound so far get their injections.
		internal void InjectWaitingValues()
		{
			valuesWait = false;
			foreach (InjectionBinding binding in new List<InjectionBinding>(bindings.Values))
			{
				if (binding.hasValue)
				{
					InjectValue(binding);
				}
			}
		}

		private void InjectValue(InjectionBinding binding)
		{
			if (!binding.injected && binding.value != null)
			{
				binding.injected = true;
				Inject(binding.value, null);
			}
		}

		internal object GetInstance(Type type, object name)
		{
			InjectionBinding binding;
			if (!bindings.TryGetValue((type, name), out binding))
			{
				throw new InvalidOperationException("No injection binding for " + type.FullName + (name == null ? "" : " named " + name));
			}
			if (binding.hasValue)
			{
				InjectValue(binding);
				return binding.value;
			}
			if (binding.singleton)
			{
				if (binding.instance == null)
				{
					// Kept before it is injected, so that objects that need each other get this one.
					binding.instance = Make(binding.concrete ?? type);
					Inject(binding.instance, null);
				}
				return binding.instance;
			}
			object made = Make(binding.concrete ?? type);
			Inject(made, null);
			return made;
		}

		internal object Make(Type type)
		{
			return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance | BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Fills the [Inject] properties and fields of the target, then calls its [PostConstruct] methods.
		// An unnamed member whose type is a key of supplied takes that value (a signal's values, an event, a mediator's view).
		internal void Inject(object target, Dictionary<Type, object> supplied)
		{
			Type targetType = target.GetType();
			foreach (InjectionPoint point in PointsOf(targetType))
			{
				object value;
				if (point.name != null || supplied == null || !supplied.TryGetValue(point.type, out value))
				{
					if (!bindings.ContainsKey((point.type, point.name)))
					{
						throw new InvalidOperationException(targetType.FullName + "." + point.member + " asks for " + point.type.FullName + (point.name == null ? "" : " named " + point.name) + ", which is not bound");
					}
					value = GetInstance(point.type, point.name);
				}
				point.Set(target, value);
			}
			foreach (MethodInfo method in PostConstructsOf(targetType))
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		private List<InjectionPoint> PointsOf(Type type)
		{
			List<InjectionPoint> points;
			if (pointsByType.TryGetValue(type, out points))
			{
				return points;
			}
			points = new List<InjectionPoint>();
			foreach (Type level in BaseFirst(type))
			{
				foreach (PropertyInfo property in level.GetProperties(Declared))
				{
					InjectAttribute inject = property.GetCustomAttribute<InjectAttribute>(false);
					if (inject != null)
					{
						points.Add(new InjectionPoint(property.PropertyType, inject.name, property, null));
					}
				}
				foreach (FieldInfo field in level.GetFields(Declared))
				{
					InjectAttribute inject = field.GetCustomAttribute<InjectAttribute>(false);
					if (inject != null)
					{
						points.Add(new InjectionPoint(field.FieldType, inject.name, null, field));
					}
				}
			}
			pointsByType[type] = points;
			return points;
		}

		// Base classes first; an overridden method is called once.
		private List<MethodInfo> PostConstructsOf(Type type)
		{
			List<MethodInfo> methods;
			if (postConstructsByType.TryGetValue(type, out methods))
			{
				return methods;
			}
			methods = new List<MethodInfo>();
			HashSet<MethodInfo> seen = new HashSet<MethodInfo>();
			foreach (Type level in BaseFirst(type))
			{
				foreach (MethodInfo method in level.GetMethods(Declared))
				{
					if (method.IsDefined(typeof(PostConstructAttribute), false) && seen.Add(method.GetBaseDefinition()))
					{
						methods.Add(method);
					}
				}
			}
			postConstructsByType[type] = methods;
			return methods;
		}

		private static List<Type> BaseFirst(Type type)
		{
			List<Type> levels = new List<Type>();
			for (Type level = type; level != null && level != typeof(object); level = level.BaseType)
			{
				levels.Insert(0, level);
			}
			return levels;
		}

		private sealed class InjectionPoint
		{
			internal readonly Type type;
			internal readonly object name;
			internal readonly string member;
			private readonly PropertyInfo property;
			private readonly FieldInfo field;

			internal InjectionPoint(Type type, object name, PropertyInfo property, FieldInfo field)
			{
				this.type = type;
				this.name = name;
				this.property = property;
				this.field = field;
				member = property != null ? property.Name : field.Name;
			}

			internal void Set(object target, object value)
			{
				if (property != null)
				{
					property.SetValue(target, value, BindingFlags.DoNotWrapExceptions, null, null, null);
				}
				else
				{
					field.SetValue(target, value);
				}
			}
		}
	}

	internal class InjectionBinding : IInjectionBinding
	{
		private readonly InjectionBinder binder;
		internal readonly Type type;
		internal object name;
		internal Type concrete;
		internal bool singleton;
		internal object instance;
		internal bool hasValue;
		internal object value;
		internal bool injected;
		internal InjectionBinding displaced;

		internal InjectionBinding(InjectionBinder binder, Type type)
		{
			this.binder = binder;
			this.type = type;
		}

		public IInjectionBinding To<T>()
		{
			concrete = typeof(T);
			return this;
		}

		// The value is given as it is; it gets its own injections once.
		public IInjectionBinding ToValue(object value)
		{
			this.value = value;
			hasValue = true;
			injected = false;
			binder.ValueBound(this);
			return this;
		}

		// Made once, the first time it is asked for.
		public IInjectionBinding ToSingleton()
		{
			singleton = true;
			return this;
		}

		public IInjectionBinding ToName(object name)
		{
			binder.Rename(this, name);
			return this;
		}
	}
}
