// Stand-in for Xamarin.Essentials on a phone: the served package throws off a device, so this answers
// for this machine, with only the members that BLL calls.
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { None, Internet }

    public static class Connectivity
    {
        // Internet while one of this machine's network interfaces is up.
        public static NetworkAccess NetworkAccess =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkAccess.Internet : NetworkAccess.None;
    }
}
