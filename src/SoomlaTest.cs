using Soomla.Store;

/// <summary>
/// The store's items: four coin packs, then the ad removal item at index 4.
/// </summary>
public class SoomlaTest {
	public static VirtualGood[] goods = {
		new VirtualGood ("coins_pack_1"),
		new VirtualGood ("coins_pack_2"),
		new VirtualGood ("coins_pack_3"),
		new VirtualGood ("coins_pack_4"),
		new VirtualGood ("remove_ads")
	};
}
