/*
 * Calls Game's static rules directly, with no input, each test starting from zeroed progress and
 * cleared prefs. Upgrade prices and use times follow the rank; purchases succeed only when the
 * coins cover the price. Mystery boxes hand out one reward within fixed ranges, and SmoothRandom
 * wanders without jumping as Time.time advances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules of Game that the shop, the power-ups and the mystery boxes rest on.</summary>
public class RuleTests : Play {
	[Fact]
	public void UpgradePricesFollowTheRankAndTheCapChargesNothing () {
		// Price by rank; rank 5 is the cap and repeats 10000.
		int[] prices = { 500, 1500, 3000, 5000, 10000, 10000 };
		foreach (Game.UpgradesItem item in Enum.GetValues<Game.UpgradesItem> ())
			for (int rank = 0; rank <= 5; rank++) {
				Game.SetUpgradeItemRank (item, rank);
				Assert.Equal (rank, Game.GetUpgradeItemRank (item));
				Assert.Equal (prices[rank], Game.GetUpgradeItemPrice (item));
			}

		Game.coin = 20000;
		// The loop left every item at rank 5, so the purchase fails and takes no coins.
		Assert.False (Game.PurchaseUpgradeItem (Game.UpgradesItem.jetpack));
		Assert.Equal (20000, Game.coin);

		// At rank 4 the price is 10000: 20000 drops to 10000 and the rank reaches 5.
		Game.SetUpgradeItemRank (Game.UpgradesItem.jetpack, 4);
		Assert.True (Game.PurchaseUpgradeItem (Game.UpgradesItem.jetpack));
		Assert.Equal (10000, Game.coin);
		Assert.Equal (5, Game.jetPackRank);

		Game.SetUpgradeItemRank (Game.UpgradesItem.coinmagnet, 4);
		// One coin short of the 10000 price, so neither the coins nor the rank change.
		Game.coin = 9999;
		Assert.False (Game.PurchaseUpgradeItem (Game.UpgradesItem.coinmagnet));
		Assert.Equal (9999, Game.coin);
		Assert.Equal (4, Game.coinMagnetsRank);
	}

	[Fact]
	public void SingleUseItemsAreBoughtOnlyWithEnoughCoins () {
		Game.coin = 2299;
		// A hoverboard costs 300, taking 2299 to 1999; a head start costs more than 1999.
		Assert.True (Game.PurchaseSingleUseItem (Game.SingleUserItem.hoverboard));
		Assert.Equal (1999, Game.coin);
		Assert.Equal (1, Game.hoverBoardCount);

		Assert.False (Game.PurchaseSingleUseItem (Game.SingleUserItem.megaheadstart));
		Assert.Equal (1999, Game.coin);
		Assert.Equal (0, Game.headStartCount);

		// A mystery box costs 1500, taking 1999 to 499.
		Assert.True (Game.PurchaseSingleUseItem (Game.SingleUserItem.mysterybox));
		Assert.Equal (499, Game.coin);
		Assert.Equal (1, Game.mysteryboxCount);

		Assert.True (Game.PurchaseHoverBoard ());
		// After 499 - 300 = 199, a second board can't be afforded.
		Assert.False (Game.PurchaseHoverBoard ());
		Assert.Equal (199, Game.coin);
		Assert.Equal (2, Game.hoverBoardCount);
	}

	[Fact]
	public void PowerUpsLastSevenSecondsAndFiveMorePerRank () {
		// The order of these getters must match the order of UpgradesItem, since useTimes[i] is
		// paired with items[i].
		Func<float>[] useTimes = { Game.GetJetPackUseTime, Game.GetSuperSneakersUseTime, Game.GetMagnetUseTime, Game.GetMultiplier2XUseTime, Game.GetMultiplier5XUseTime };
		Game.UpgradesItem[] items = Enum.GetValues<Game.UpgradesItem> ();
		for (int i = 0; i < items.Length; i++) {
			Assert.Equal (7f, useTimes[i] ());
			Game.SetUpgradeItemRank (items[i], 3);
			// 7 + 3 × 5 = 22 seconds at rank 3.
			Assert.Equal (22f, useTimes[i] ());
		}
	}

	[Fact]
	public void ABoxGivesOneRewardInItsRangeAndItsCountStaysAtZero () {
		// Indexed by the kind returned: 0 coins, 1 hoverboards, 2 head starts, the same order as
		// held.
		int[][] ranges = { new[] { 300, 999 }, new[] { 1, 4 }, new[] { 1, 2 } };
		int[][] superRanges = { new[] { 600, 2999 }, new[] { 3, 9 }, new[] { 1, 5 } };
		HashSet<string> seen = new HashSet<string> ();
		for (int i = 0; i < 300; i++) {
			// Zeroing first means the whole of held is the one reward just given.
			ZeroProgress ();
			bool super = i % 2 == 1;
			int count;
			int kind = super ? Game.OpenSuperMysteryBox (out count) : Game.OpenMysteryBox (out count);
			int[] held = { Game.coin, Game.hoverBoardCount, Game.headStartCount };
			int[] range = (super ? superRanges : ranges)[kind];

			Assert.InRange (count, range[0], range[1]);
			Assert.Equal (count, held[kind]);
			Assert.Equal (count, held.Sum ());
			Assert.Equal (0, Game.mysteryboxCount + Game.supermysteryboxCount);
			seen.Add (super + " " + kind);
		}
		// Two box types times three kinds: all six must turn up over the 150 openings of each box
		// type.
		Assert.Equal (6, seen.Count);
	}

	/// <summary>The wobble changes little from one moment to the next, and wanders over time.</summary>
	[Fact]
	public void SmoothRandomMovesSmoothlyOverTime () {
		Vector3 previous = SmoothRandom.GetVector3 (1);
		float lowest = previous.x, highest = previous.x;
		for (int i = 0; i < 1000; i++) {
			Time.time += 0.1f;
			Vector3 next = SmoothRandom.GetVector3 (1);
			// Over a 0.1 s step the three axes together move no more than 0.05.
			Assert.InRange (Math.Abs (next.x - previous.x) + Math.Abs (next.y - previous.y) + Math.Abs (next.z - previous.z), 0, 0.05f);
			lowest = Math.Min (lowest, next.x);
			highest = Math.Max (highest, next.x);
			previous = next;
		}
		// Over 100 s the x value has to cover more than 0.1.
		Assert.True (highest - lowest > 0.1f);
	}
}
