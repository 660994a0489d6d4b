// Stand-in (pending): a minimal declaration of a name that another helper owns, until a merge brings the real one.
namespace Photon.Realtime
{
    public class LoadBalancingClient
    {
    }
}
