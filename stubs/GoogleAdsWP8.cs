// Stand-in for the ad SDK's namespace, which upgradegui imports and never uses: it holds nothing
// but this empty marker, since a namespace with no type does not reach another assembly.
namespace GoogleAdsWP8 {
	class Marker {
	}
}
