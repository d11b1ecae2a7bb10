// Stands in for StrangeIoC: the [Inject] and [PostConstruct] attributes, in the global namespace as in the library.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
	public InjectAttribute()
	{
	}

	// The name picks one of several bindings of the same type (any object, often an enum value).
	public InjectAttribute(object name)
	{
		this.name = name;
	}

	internal object name { get; private set; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute
{
}
