// Stand-in for the Interceptor host's VisaDevicePipeline: the device a session is opened on; this host has none.
namespace Agilent.Interceptor.Framework
{
	public class VisaDevicePipeline
	{
	}
}
