// Stands in for StrangeIoC: the injection binder's interfaces (strange.extensions.injector.api).

namespace strange.extensions.injector.api
{
	public interface IInjectionBinder
	{
		IInjectionBinding Bind<T>();

		T GetInstance<T>();

		T GetInstance<T>(object name);
	}

	public interface IInjectionBinding
	{
		IInjectionBinding To<T>();

		IInjectionBinding ToValue(object value);

		IInjectionBinding ToSingleton();

		IInjectionBinding ToName(object name);
	}
}
