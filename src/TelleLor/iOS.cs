// The fill mode controllers say `using TelleLor.iOS;` and use nothing from it on this platform.
namespace TelleLor.iOS
{
}
