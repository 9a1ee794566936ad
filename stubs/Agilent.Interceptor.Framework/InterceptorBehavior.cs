// Stand-in for the Interceptor host's InterceptorBehavior: the base of a plug-in's command class.
namespace Agilent.Interceptor.Framework
{
	public abstract class InterceptorBehavior
	{
		public virtual void SessionOpen(VisaDevicePipeline deviceHandle)
		{
		}
	}
}
