// Stands in for StrangeIoC: the mediation binder's interfaces (strange.extensions.mediation.api).
using strange.extensions.mediation.impl;

namespace strange.extensions.mediation.api
{
	public interface IMediationBinder
	{
		IMediationBinding Bind<T>() where T : View;
	}

	public interface IMediationBinding
	{
		IMediationBinding To<T>() where T : Mediator;
	}
}
